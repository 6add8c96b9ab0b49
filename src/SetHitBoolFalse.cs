/*
 * Clears the static 節奏系統_變小anim.擊中開關 on every frame of this state.
 */
using UnityEngine;


public class SetHitBoolFalse : StateMachineBehaviour {

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		節奏系統_變小anim.擊中開關 = false;
	}
}
