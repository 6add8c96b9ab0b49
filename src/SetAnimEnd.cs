using UnityEngine;

/// <summary>
/// Same as SetAnim: writes one bool or float parameter on state entry, chosen by isBool.
/// </summary>
public class SetAnimEnd : StateMachineBehaviour
{
    public string ParName = string.Empty;
    public bool bool參數;
    public float Float參數 = 0.1f;
    public bool isBool;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (isBool)
        {
            animator.SetBool(ParName, bool參數);
        }
        else
        {
            animator.SetFloat(ParName, Float參數);
        }
	}
}
