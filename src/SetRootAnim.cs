/*
 * On every entry, sets the bool SkillJump to true on the Animator of this animator's direct
 * parent.
 */
using UnityEngine;

public class SetRootAnim : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.transform.parent.GetComponent<Animator>().SetBool("SkillJump", true);
	}
}
