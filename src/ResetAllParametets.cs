/*
 * On state entry, clears the static 節奏系統_變小anim.擊中開關 flag and resets this animator's parameters,
 * skipping only the bools named in IgronParameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetAllParametets : StateMachineBehaviour
{
    public string[] IgronParameters;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        Reset主角AnimParameters(animator, IgronParameters);
	}
    /// <summary>
    /// Bools not in the ignore list become false, and every float becomes 0 whether listed or not;
    /// int and trigger parameters are untouched. For example, with Run (bool), Speed (float) and
    /// Hit (trigger) and strs {"Run"}, only Speed changes.
    /// </summary>
    public void Reset主角AnimParameters(Animator animator, params string[] strs)
    {
        節奏系統_變小anim.擊中開關 = false;
        List<string> container = new List<string>();
        foreach (string str in strs)
        {
            container.Add(str);
        }
        for (int i = 0; i < animator.parameters.Length; i++)
        {
            AnimatorControllerParameterType type = animator.parameters[i].type;
            switch (type)
            {
	            case AnimatorControllerParameterType.Bool:
                    if (!container.Contains(animator.parameters[i].name))
                    { 
                        animator.SetBool(animator.parameters[i].name, false);
                    }
		            break;
	            case AnimatorControllerParameterType.Float:
                    animator.SetFloat(animator.parameters[i].name, 0.0f);
                    break;
            }
        }
    }
}
