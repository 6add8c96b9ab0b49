/*
 * Sets one int parameter through the direct parent's 傷害顯示And怪物AI on state entry. It first checks
 * for a 怪物HP up the hierarchy, its anim and isServer, and any failed check ends the call without a
 * write.
 */
using UnityEngine;

public class SyncSetInteger : StateMachineBehaviour
{
    傷害顯示And怪物AI _set;
    public string ParName = string.Empty;
    public int int參數;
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
        // Cached after the first successful lookup; a null result means the write is skipped.
        if (_set == null)
        {
            _set = animator.transform.parent.GetComponent<傷害顯示And怪物AI>();
        }
        if (_set != null)
        {
            _set.SetInt(ParName, int參數);
        }
	}
}
