/*
 * On state entry, sets the 槍模式 bool on the weapon animator, reached through the animator's
 * 主角_Animator, to isOpen.
 */
using UnityEngine;

public class Skill_把該開的打開 : StateMachineBehaviour {
	
	public bool isOpen;
    /// <summary>
    /// 收槍動畫 or 持槍動畫
    /// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.GetComponent<主角_Animator>().武器_Anim.SetBool("槍模式", isOpen);
	}
}
