/*
 * Counts state entries: the entry after 次數 counted ones sets 計算通過, and the next exit clears it and
 * restarts the count. For example, with 次數 2, entries 1 and 2 count and entry 3 sets the bool.
 */
using UnityEngine;

public class 撥放次數計算限制 : StateMachineBehaviour {

    public int 次數;
    public int 次數Tmp;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (次數Tmp < 次數)
        {
            次數Tmp++;
        }
        else
        {
            animator.SetBool("計算通過" , true);
            釋放 = true;
        }
    
    }

    private bool 釋放;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (釋放)
        {
            釋放 = false;
            次數Tmp = 0;

            animator.SetBool("計算通過" , false);
        }
    }
}
