/*
 * Entering the state calls Spawn閃電 on the nearest 惡鯊_BOSSNetTool up the hierarchy.
 */
using UnityEngine;

public class Spawn閃電inAnim : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponentInParent<惡鯊_BOSSNetTool>().Spawn閃電();
    }
}
