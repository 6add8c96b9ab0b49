/*
 * Triggers 地波產生Sc children from an animator state. It either plays the first one with startlate,
 * or plays a timed sequence where useID picks the child for each delay in startlateArray.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class 地波產生WithAnim : StateMachineBehaviour {

    public bool use模糊;
    public float startlate;

    public bool use多數;
    public float[] startlateArray;

    地波產生Sc[] sc;
    public int[] useID;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(sc == null) {
            // Cached on first entry; the single mode needs at least one child.
            sc = animator.GetComponentsInChildren<地波產生Sc>();
        }

        if (!use多數) {
            sc[0].Play(startlate, use模糊);
        }else {
            animator.GetComponent<UseTimeCounter>().StartCoroutine(plays());

        }
    }

    IEnumerator plays() {
        for (int a = 0; a < startlateArray.Length; a++){
            // Delays add up: {0.2, 0.3} plays at 0.2 s and 0.5 s after entry.
            yield return new WaitForSeconds(startlateArray[a]);
            // Destroyed children are skipped; useID needs as many entries as startlateArray, each
            // a valid index into sc.
            if (!sc[useID[a]])
                continue;
            sc[useID[a]].Play(0, use模糊);
        }
    }
}
