/*
 * Opens repeated attack windows on every 惡鯊攻擊判定 under the animator. Each step waits startdelay[i],
 * enables their colliders for mvTime[i], then disables them and clears OneHit. Steps chain until
 * 移動次數 have run, on the animator's UseTimeCounter.
 */
using UnityEngine;
using System.Collections;

public class us惡鯊攻擊判定時機 : StateMachineBehaviour {
    //apply startdelay.Length = 移動次數
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    惡鯊攻擊判定[] 惡攻;
    public float[] mvTime = new float[1];
    public float[] startdelay = new float[1];
    public int 移動次數 = 1;
    int nowCounter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nowCounter = 0;
        // Found once on first entry; children added later are not included.
        if (惡攻 == null) {
            惡攻 = animator.GetComponentsInChildren<惡鯊攻擊判定>();
        }

        if (us == null) {
            us = animator.GetComponent<UseTimeCounter>();
        }

        if (running != null) us.StopCoroutine(running);
        us.StartCoroutine(running = fwd());
    }

    IEnumerator fwd() {
        yield return new WaitForSeconds(startdelay[nowCounter]);
        //apply
        foreach(var 惡 in 惡攻) {
            惡.GetComponent<Collider>().enabled = true;
        }

        yield return new WaitForSeconds(mvTime[nowCounter]);
        //remove
        foreach (var 惡 in 惡攻) {
            // OneHit is cleared together with the collider switch-off, so each window starts with
            // it false.
            惡.OneHit = false;
            惡.GetComponent<Collider>().enabled = false;
        }

        nowCounter++;
        if (nowCounter < 移動次數) {
            // running is replaced so that an exit stops whichever step is current.
            us.StartCoroutine(running = fwd());
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }
}
