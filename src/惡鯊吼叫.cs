using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class 惡鯊吼叫 : StateMachineBehaviour {
    /// <summary>
    /// Static, so one roar is pending at a time across all sharks sharing this behaviour.
    /// </summary>
    public static bool 叫ing = false;
    // When the pending roar started: past its 2 s, a roar whose shark was destroyed or disabled no
    // longer holds 叫ing.
    static float 叫Time;
    // This shark's roar, kept so the exit stops it.
    IEnumerator running;
    UnityEngine.AudioSource mysource;
    public UnityEngine.AudioClip[] aud = new UnityEngine.AudioClip[6];

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!mysource) {
            mysource = animator.GetComponent<UnityEngine.AudioSource>();
        }
        if (!叫ing || Time.time >= 叫Time + 2f) {
            animator.GetComponent<UseTimeCounter>().StartCoroutine(running = 吼叫(animator));
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (running != null) animator.GetComponent<UseTimeCounter>().StopCoroutine(running);
    }

    IEnumerator 吼叫(Animator animator) {
        叫ing = true;
        叫Time = Time.time;
        yield return new WaitForSeconds(2f);
        // The roar plays 2 seconds later only if the shark is not running or turning; 叫ing clears
        // either way.
        if (!animator.GetBool("跑步") && !animator.GetBool("左轉") && !animator.GetBool("右轉"))
            mysource.PlayOneShot(aud[Random.Range(0, 104) % 6]);
        叫ing = false;
    }
}
