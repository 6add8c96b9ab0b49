/*
 * Plays claw hits in a timed chain: each step waits startdelay[i], then plays a rotating sound
 * clip and particle system 爪擊[i]. A step is dropped if the animator reports 已死亡 or 僵直狀態.
 * Coroutines run on UseTimeCounter, with running holding the live step.
 */
using UnityEngine;
using System.Collections;

public class 惡鯊_爪擊Particle : StateMachineBehaviour {
    UnityEngine.AudioSource mysource;
    public UnityEngine.AudioClip[] aud = new UnityEngine.AudioClip[3];
    //startdelay.Length = 移動次數 速度固定
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    ParticleSystem[] 爪擊 = new ParticleSystem[3];
    public float[] startdelay = new float[1];
    public int 移動次數 = 1;
    int nowCounter;
    int nowaudID;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nowCounter = 0;
        if (us == null) {
            us = animator.GetComponent<UseTimeCounter>();
        }

        // Re-read on each entry when the child exists; otherwise the previous array stays.
        if (animator.transform.FindChild("爪擊")) {
            爪擊 = animator.transform.FindChild("爪擊").GetComponentsInChildren<ParticleSystem>();
        }

        if(mysource == null) {
            mysource = animator.GetComponent<UnityEngine.AudioSource>();
        }

        if (running != null) us.StopCoroutine(running);
        us.StartCoroutine(running = fwd(animator));
    }

    IEnumerator fwd(Animator animator) {
        yield return new WaitForSeconds(startdelay[nowCounter]);

        if (animator.GetBool("已死亡") || animator.GetBool("僵直狀態")) {
            // Ending here also ends the chain for this entry, since no next step is started.
            yield break;
        }

        // nowaudID is never reset, so clips rotate across entries: with two hits per entry, the
        // first entry plays 0 and 1, and the next plays 2 and 0.
        mysource.PlayOneShot(aud[nowaudID % 3]);
        // 爪擊 and startdelay need at least 移動次數 entries.
        爪擊[nowCounter].Play();
        nowCounter++;
        nowaudID++;
        if (nowCounter < 移動次數) {
            us.StartCoroutine(running = fwd(animator));
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }
}
