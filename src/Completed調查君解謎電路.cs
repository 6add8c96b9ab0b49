/*
 * On state entry, disables 開始解謎 and sets Access on 調查君Sc, each found on the animator or its
 * ancestors.
 */
using UnityEngine;

public class Completed調查君解謎電路 : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator , AnimatorStateInfo stateInfo , int layerIndex)
    {
        animator.GetComponentInParent<開始解謎>().enabled = false;
        animator.GetComponentInParent<調查君Sc>().Access = true;
    }
}
