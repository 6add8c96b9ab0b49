/*
 * Runs a chain of timed moves while an animator state is active. Each step waits startdelay[i],
 * starts 前進 or 閃躲 on the parent's 傷害顯示And怪物AI with speed[i] and mvTime[i], waits mvTime[i], then
 * starts the next step until 移動次數 steps have run. The coroutines run on the animator's
 * UseTimeCounter.
 */
using UnityEngine;
using System.Collections;

public class useAnimState前進 : StateMachineBehaviour {
    //進場 startdelay.Length = 移動次數 速度固定
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    public bool dontRandomFwd;
    public 移動型別 移動模組;
    public enum 移動型別 { 前方衝鋒, 主角方向 }
    /// <summary>
    /// speed, mvTime and startdelay each need at least 移動次數 entries, read by nowCounter.
    /// </summary>
    public float[] speed = new float[1];
    public float[] mvTime = new float[1];
    public float[] startdelay = new float[1];
    public int 移動次數 = 1;
    int nowCounter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nowCounter = 0;
        if (us == null) {
            us = animator.GetComponent<UseTimeCounter>();
        }

        // Stopping the previous chain first keeps a re-entry from running two chains over one
        // counter.
        if (running != null) us.StopCoroutine(running);
        us.StartCoroutine(running = fwd());
    }

    IEnumerator fwd() {
        yield return new WaitForSeconds(startdelay[nowCounter]);
        if (移動模組 == 移動型別.前方衝鋒) {
            us.StartCoroutine(us.transform.parent.GetComponent<傷害顯示And怪物AI>().前進(speed[nowCounter], mvTime[nowCounter]));
        }else if(移動模組 == 移動型別.主角方向) {
            us.StartCoroutine(us.transform.parent.GetComponent<傷害顯示And怪物AI>().閃躲(speed[nowCounter], mvTime[nowCounter], dontRandomFwd));
        }

        yield return new WaitForSeconds(mvTime[nowCounter]);
        nowCounter++;
        if (nowCounter < 移動次數) {
            // Each step starts the next as a new coroutine and stores it in running, so a stop
            // always hits the live step.
            us.StartCoroutine(running = fwd());
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Stops the running chain; a move already started runs out its own mvTime.
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }
}
