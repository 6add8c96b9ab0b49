/*
 * On state entry, writes one bool or float parameter through the parent's 傷害顯示And怪物AI. It does so
 * only when the 怪物HP up the hierarchy has an anim whose 遊戲初始化 reports isServer.
 */
using UnityEngine;

public class SyncSetAnim : StateMachineBehaviour
{
    傷害顯示And怪物AI _set;
    public string ParName = string.Empty;
    public bool bool參數;
    public float Float參數 = 0.1f;
    public bool isBool;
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
        // _set is taken from the direct parent only, not searched further up, and is kept once
        // found.
        if (_set == null)
        {
            _set = animator.transform.parent.GetComponent<傷害顯示And怪物AI>();
        }
        if (_set != null)
        {
            if (isBool)
            {
                _set.SetBool(ParName, bool參數);
            }
            else
            {
                _set.SetFloat(ParName, Float參數);
            }
        }
	}
}
