/*
 * Fires 產生音波 from an animator state in a timed chain. 吼 calls 產生 with a motion-blur burst; 咬 calls
 * 咬咬. Each step waits startdelay[i], and steps chain until 移動次數 have run. running holds the live
 * step so re-entry and exit stop it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections;

public class 吼叫音波 : StateMachineBehaviour {
    //startdelay.Length = 移動次數  speed = lv等級 0->快速 1->普通
    //這邊控制是產生"波" 並且透過LV進行控制
    public 嘴產生類型 產生類型;
    public enum 嘴產生類型 { 吼, 咬 }
    public float setcam動態模糊time = 1;
    產生音波 par;
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    /// <summary>
    /// Needs at least 移動次數 entries, indexed by nowCounter.
    /// </summary>
    public float[] startdelay = new float[1];
    public int 移動次數 = 1;
    int nowCounter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nowCounter = 0;
        if(par == null) {
            par = animator.transform.GetComponentInChildren<產生音波>();
        }

        if(us == null) {
            us = animator.GetComponent<UseTimeCounter>();
        }

        if (running != null) us.StopCoroutine(running);
        // The type picks which chain runs; the counter is shared by both.
        if (產生類型 == 嘴產生類型.吼)
        {
            us.StartCoroutine(running = fwd());
        }else if (產生類型 == 嘴產生類型.咬)
        {
            us.StartCoroutine(running = fwd2());
        }
    }

    IEnumerator fwd() {
        yield return new WaitForSeconds(startdelay[nowCounter]);
        par.產生();
        // The blur coroutine is not kept in running, so an exit does not stop it and the blur
        // still resets.
        us.StartCoroutine(setcam動態模糊());
        nowCounter++;
        if (nowCounter < 移動次數) {
            us.StartCoroutine(running = fwd());
        }
    }

    IEnumerator fwd2() {
        yield return new WaitForSeconds(startdelay[nowCounter]);
        par.咬咬();
        nowCounter++;
        if (nowCounter < 移動次數)
        {
            us.StartCoroutine(running = fwd2());
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }

    /// <summary>
    /// Blur turns on at 1, then returns to 0 after setcam動態模糊time seconds.
    /// </summary>
    IEnumerator setcam動態模糊() {
        鏡頭腳本控制.sc.setCinematicEffectsMotionBlur(1);
        yield return new WaitForSeconds(setcam動態模糊time);
        鏡頭腳本控制.sc.setCinematicEffectsMotionBlur(0);
    }
}
