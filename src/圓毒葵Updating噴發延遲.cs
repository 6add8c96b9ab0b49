/*
 * Counts the 噴發Time float down on each frame of its state when the 遊戲初始化 reports isServer. It
 * reads the value from this animator and writes it through the direct parent's 傷害顯示And怪物AI, after
 * the 怪物HP, anim and isServer checks.
 */
using UnityEngine;

public class 圓毒葵Updating噴發延遲 : StateMachineBehaviour
{
    傷害顯示And怪物AI _set;
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (animator.GetComponentInParent<怪物HP>() == null)
        {
            return;
        }
        if (animator.GetComponentInParent<怪物HP>().anim == null)
        {
            return;
        }
        if (!animator.GetComponentInParent<怪物HP>().anim.GetComponentInParent<遊戲初始化>().isServer)
        {
            return;
        }
        if (_set == null)
        {
            _set = animator.transform.parent.GetComponent<傷害顯示And怪物AI>();
        }
        if (_set != null)
        {
            // Example: 0.5 with a smoothDeltaTime of 0.02 becomes 0.48. A negative value is set
            // back to 0, and exactly 0 is left alone.
            if (animator.GetFloat("噴發Time") > 0.0f)
            {
                _set.SetFloat("噴發Time", animator.GetFloat("噴發Time") - Time.smoothDeltaTime);
            }
            else if (animator.GetFloat("噴發Time") < 0)
            {
                _set.SetFloat("噴發Time", 0);
            }
        }
	}
}
