/*
 * Entering the state calls play嘔吐 with startlateTime on the first SharkVomitEffCtrlScript under
 * the animator, which is cached after the first lookup.
 */
using UnityEngine;

public class 惡鯊_嘔吐產生腳本 : StateMachineBehaviour {

    public float startlateTime;

    SharkVomitEffCtrlScript SkVtEffSc;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!SkVtEffSc) {
            SkVtEffSc = animator.GetComponentInChildren<SharkVomitEffCtrlScript>();
        }

        SkVtEffSc.play嘔吐(startlateTime);
    }
}
