using UnityEngine;

/// <summary>
/// Writes a fixed integer parameter on state entry.
/// </summary>
public class SetInteger : StateMachineBehaviour
{
    public string ParName = string.Empty;
    public int intrgervalue;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.SetInteger(ParName, intrgervalue);
	}
}
