/*
 * On entering its animator state, finds the 惡鯊_BOSSNetTool above the animator once and caches it.
 * It then passes the skill kind's name and both delays to Set角發亮.
 */
using UnityEngine;

public class 惡鯊頭目_設定角特效 : StateMachineBehaviour {
    惡鯊_BOSSNetTool sc;

    public float startlate;
    public float eqlate = 2;
    public 技能種類 技能種類select;
    public override void OnStateEnter( Animator animator , AnimatorStateInfo stateInfo , int layerIndex )
    {

        if (!sc)
            sc = animator.GetComponentInParent<惡鯊_BOSSNetTool>();

        if (sc)
            sc.Set角發亮(技能種類select.ToString(), startlate, eqlate);
	}
}
