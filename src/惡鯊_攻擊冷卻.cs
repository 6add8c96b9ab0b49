/*
 * When the state is entered with 攻擊冷卻開關 set, 攻擊冷卻開關 is cleared after 冷卻時間 seconds. callOneShot
 * keeps a second timer from starting while one is pending.
 */
using UnityEngine;
using System.Collections;

public class 惡鯊_攻擊冷卻 : StateMachineBehaviour {
    public float 冷卻時間 = 1f;
    bool callOneShot;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (animator.GetBool("攻擊冷卻開關") && !callOneShot) {
            animator.GetComponent<UseTimeCounter>().StartCoroutine(冷卻(animator));
        }
    }

    IEnumerator 冷卻(Animator animator) {
        callOneShot = true;
        yield return new WaitForSeconds(冷卻時間);
        animator.SetBool("攻擊冷卻開關", false);
        callOneShot = false;
    }
}
