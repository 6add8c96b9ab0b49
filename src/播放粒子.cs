/*
 * On state entry, sets 產生跑步sw on the 產生跑步eff of the animator's child 產生跑步Eff.
 */
using UnityEngine;

public class 播放粒子 : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        產生跑步eff 跑cs = animator.gameObject.transform.FindChild("產生跑步Eff").gameObject.GetComponent<產生跑步eff>();

        跑cs.產生跑步sw = true;
    }


}
