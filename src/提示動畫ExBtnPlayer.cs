/*
 * On state entry, waits 0.35 s in a coroutine on the animator's UseTimeCounter, then calls
 * CallRandomAndPlayAnims on the 提示動畫ExButtonAnim under the animator, which is cached after the
 * first lookup.
 */
using UnityEngine;
using System.Collections;

public class 提示動畫ExBtnPlayer : StateMachineBehaviour {

    提示動畫ExButtonAnim root;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<UseTimeCounter>().StartCoroutine(playlate(animator));
    }

    IEnumerator playlate(Animator animator)
    {
        yield return new WaitForSeconds(0.35f);

        if (!root)
        {
            root = animator.GetComponentInChildren<提示動畫ExButtonAnim>();
        }

        root.CallRandomAndPlayAnims();
    }
            
}
