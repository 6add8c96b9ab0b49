/*
 * After startDelay seconds, copies value.x and value.y into followinfo on the parent's 惡鯊登場設定. The
 * wait runs on the animator's UseTimeCounter and is not stopped on exit.
 */
using UnityEngine;
using System.Collections;

public class 吼叫Focus : StateMachineBehaviour {
    public float startDelay;
    public Vector2 value = new Vector2(6.5f, 0.5f);

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<UseTimeCounter>().StartCoroutine(fwd(animator));
    }

    IEnumerator fwd(Animator animator) {
        yield return new WaitForSeconds(startDelay);

        
        animator.transform.parent.GetComponent<惡鯊登場設定>().followinfo.x = value.x;
        animator.transform.parent.GetComponent<惡鯊登場設定>().followinfo.y = value.y;

    }
}
