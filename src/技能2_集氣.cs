/*
 * On state entry, calls PlaySkill2集氣法陣 on the root's 遊戲初始化 with isOpen, the shared static SetRate
 * and the animator's comboState float.
 */
using UnityEngine;

public class 技能2_集氣 : StateMachineBehaviour {


    public static float SetRate = 5;
    public bool isOpen;


   override public void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){
       Transform t = animator.transform.root;

       t.GetComponent<遊戲初始化>().PlaySkill2集氣法陣(isOpen,SetRate ,animator.GetFloat("comboState"));
   }

}
