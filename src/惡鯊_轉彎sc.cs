/*
 * On entry, starts 轉身開關(startTime, delayTime) of the parent's 傷害顯示And怪物AI as a coroutine on the
 * animator's UseTimeCounter.
 */
using UnityEngine;

public class 惡鯊_轉彎sc : StateMachineBehaviour {
    public float startTime;
    public float delayTime = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        animator.GetComponent<UseTimeCounter>().StartCoroutine(animator.transform.parent.GetComponent<傷害顯示And怪物AI>().轉身開關(startTime, delayTime));
    }
}
