/*
 * Plays a timed chain of sounds on the animator's AudioSource when its state is entered, and can
 * shake the camera on any step. Step n waits startdelay[n] and plays aud[n]. If 震動輔助[n] is set, it
 * raises 震動2's static flag when use震動ID is 0, or calls CamEpForRect.sc.震動 when it is 1. Each step
 * starts the next on UseTimeCounter until 撥放次數 steps have run.
 */
using UnityEngine;
using System.Collections;

public class 陣列音效撥放 : StateMachineBehaviour {

    int nowCounter = 0;
    public int 撥放次數 = 1;
    public float[] startdelay = new float[1];
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    AudioSource mysource;
    public AudioClip[] aud = new AudioClip[3];
    public float 震動time = 0.3f;
    public bool[] 震動輔助 = new bool[1];
    public int use震動ID = 0;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        nowCounter = 0;
        if (us == null)
            us = animator.GetComponent<UseTimeCounter>();

        if (mysource == null)
            mysource = animator.GetComponent<AudioSource>();
        
        if (running != null) us.StopCoroutine(running);
        us.StartCoroutine(running = fwd());
    }

    IEnumerator fwd()
    {
        // startdelay, aud and 震動輔助 each need 撥放次數 entries; the default sizes of 1, 3 and 1 cover a
        // single step.
        yield return new WaitForSeconds(startdelay[nowCounter]);
        mysource.PlayOneShot(aud[nowCounter]);
        if (震動輔助[nowCounter])
        {
            if (use震動ID == 0)
                震動2.晃動開關_static = true;

            if (use震動ID == 1)
                CamEpForRect.sc.震動( 0.5f, 0f, 0.02f );
        }
        nowCounter++;
        if (nowCounter < 撥放次數)
        {
            us.StartCoroutine(running = fwd());
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }
}
