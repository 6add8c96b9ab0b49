using UnityEngine;

/// <summary>
/// Passes open to the root's fire trail every frame while in this state.
/// </summary>
public class FireTrailEmission : StateMachineBehaviour
{
    public bool open;

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.transform.root.GetComponent<遊戲初始化>().PlayFireTrail(open);
	}
}
