/*
 * On state entry, reads comboState. A value of 0.5 resets the shared combo multiplier to 1. Any
 * other value calls 圈圈Create with the state's length minus 0.1 seconds for state 1, or minus 0.2
 * seconds otherwise.
 */
using UnityEngine;

public class Sent節奏系統 : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(animator.GetFloat("comboState") == 2f)
        {
            GameObject.Find("節奏系統相關").GetComponent<節奏系統Manager>().圈圈Create(stateInfo.length - 0.2f);
        }
        else if(animator.GetFloat("comboState") == 0.5f)
        {
            節奏系統_變小anim.combo加成倍率 = 1f;//重置倍率
        }
        else if (animator.GetFloat("comboState") == 1f)
        {
            GameObject.Find("節奏系統相關").GetComponent<節奏系統Manager>().圈圈Create(stateInfo.length - 0.1f);
        }
        else
            GameObject.Find("節奏系統相關").GetComponent<節奏系統Manager>().圈圈Create(stateInfo.length - 0.2f);
    }
}
