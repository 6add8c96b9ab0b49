/*
 * Destroys the Animator's parent object waiteTime seconds after the state is entered.
 */
using UnityEngine;

public class WenDieDestory : StateMachineBehaviour {

    public float waiteTime = 2.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.transform.parent.gameObject, waiteTime);
    }
}
