/*
 * Sets the static 攻擊判定Ver2.攻擊判定V2開關 to true on state entry and to false on exit, so leaving this
 * state always clears it.
 */
using UnityEngine;

//放在 enter/exit 前者開啟攻擊判定,後者關閉攻擊判定

public class 攻擊判定開或關 : StateMachineBehaviour {

    public bool 是否延遲;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        攻擊判定Ver2.攻擊判定V2開關 = true;
    }


    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        攻擊判定Ver2.攻擊判定V2開關 = false;
    }
}
