using UnityEngine;

/// <summary>
/// State behaviour whose enter hook does nothing; attaching it changes no state.
/// </summary>
public class ReSetHPMpValue : StateMachineBehaviour {


	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state


	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

	}
	
	
}
