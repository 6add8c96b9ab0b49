/*
 * On state entry, fires trigger ParName through the direct parent's 傷害顯示And怪物AI, but only where
 * the 怪物HP's anim belongs to a 遊戲初始化 with isServer.
 */
using UnityEngine;

public class SyncSetTrigger : StateMachineBehaviour
{
    傷害顯示And怪物AI _set;
    public string ParName = string.Empty;
    public float startlate;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
            // startlate is passed straight through as the second argument; this behaviour does no
            // waiting of its own.
            _set.SetTrigger(ParName, startlate);
        }
	}
}
