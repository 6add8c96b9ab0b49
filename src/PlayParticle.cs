/*
 * Spawns a combo effect when its state is entered. It either spawns it at once through 遊戲初始化 or,
 * when isLateEff is set, after lateTime through Player_Sync_Value, both found on the hierarchy
 * root. The spawn pose comes from 產生位置: the animator's own transform, or else the 主角_Animator's
 * 鐮刀軌跡 for position and its 武器_Anim for rotation.
 */
using UnityEngine;

public class PlayParticle : StateMachineBehaviour
{
    public int id;
    public 產生位置陣列 產生位置;
    public bool isLateEff;
    public float lateTime;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        Transform root = animator.transform.root;
        if (!isLateEff)
        {
            root.GetComponent<遊戲初始化>().PlayComboEff(id, selectPos(animator), selectRot(animator));
        }
        else
        {
            root.GetComponent<Player_Sync_Value>().lateEffPlay(id, lateTime, selectPos(animator), selectRot(animator));
        }
	}
    /// <summary>
    /// When 產生位置 is not 主角root, position and rotation come from two different objects, so they need
    /// not belong to the same transform.
    /// </summary>
    Vector3 selectPos(Animator animator)
    {
        if (產生位置 == 產生位置陣列.主角root)
        {
            return animator.transform.position;
        }
        else
        {
            return animator.GetComponent<主角_Animator>().鐮刀軌跡.transform.position;
        }
    }
    Quaternion selectRot(Animator animator)
    {
        if (產生位置 == 產生位置陣列.主角root)
        {
            return animator.transform.rotation;
        }
        else
        {
            return animator.GetComponent<主角_Animator>().武器_Anim.transform.rotation;
        }
    }
}
