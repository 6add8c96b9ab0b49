/*
 * On state entry, starts a countdown on the animator's UseTimeCounter that writes the remaining
 * time into comboClickWaitTime in 0.1-second steps until it reaches zero. Setting the static reset
 * flag, as a click in 節奏系統_變小anim does, stops it early and zeroes the parameter.
 */
using UnityEngine;
using System.Collections;

public class comboCKWaitSc : StateMachineBehaviour {

    public static bool reset = false;
    public float waitTime = 0.5f;
    float counternowtime;
     
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        reset = false;
        animator.GetComponent<UseTimeCounter>().StartCoroutine(waitTimeCount( animator , waitTime));
    }

    IEnumerator waitTimeCount(Animator animator , float time)
    {
        counternowtime = time;
        animator.SetFloat("comboClickWaitTime" , waitTime);
        while (counternowtime > 0)
        {
            counternowtime -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if(!reset)
                animator.SetFloat("comboClickWaitTime" , counternowtime);
            if (animator.GetFloat("comboClickWaitTime") <= 0 || reset)
            {
                animator.SetFloat("comboClickWaitTime" , 0);
                break;
            }
        }
    }
}
