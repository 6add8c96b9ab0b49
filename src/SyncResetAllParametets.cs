/*
 * Resets a monster's animator parameters through the 傷害顯示And怪物AI found up the hierarchy instead of
 * on the animator itself. It does nothing when no such component is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncResetAllParametets : StateMachineBehaviour
{
    public string[] IgronParameters;
    /// <summary>
    /// Cached on first entry; while it stays missing, the lookup is repeated on each entry.
    /// </summary>
    傷害顯示And怪物AI root;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (!root)
        {
            root = animator.GetComponentInParent<傷害顯示And怪物AI>();
        }
        if(root)
            Reset主角AnimParameters(animator, IgronParameters);
	}
    /// <summary>
    /// The parameter names come from this animator, but the writes go to root. Bools not listed in
    /// strs become false, every float becomes 0 whether listed or not, and other parameter types
    /// are left as they are.
    /// </summary>
    public void Reset主角AnimParameters(Animator animator, params string[] strs)
    {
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
                        root.SetBool(animator.parameters[i].name, false);
                    }
                    break;
                case AnimatorControllerParameterType.Float:
                    root.SetFloat(animator.parameters[i].name, 0.0f);
                    break;
            }
        }
    }
}
