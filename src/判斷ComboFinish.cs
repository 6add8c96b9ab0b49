/*
 * On entry or exit, as 時機 selects, writes 技能ingSet into comboFinish技能ing on the 遊戲初始化 above the
 * animator. The write is skipped while the static 爆炸Set.爆炸無視開關 is true.
 */
using UnityEngine;

public class 判斷ComboFinish : StateMachineBehaviour {


    public 判斷時機 時機;

    public bool 技能ingSet;
   override public  void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){
       if (時機 == 判斷時機.Enter)
       {
           if (!爆炸Set.爆炸無視開關)
               animator.GetComponentInParent<遊戲初始化>().comboFinish技能ing = 技能ingSet;
       }
   }
   override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       if (時機 == 判斷時機.Exit)
       {
           if (!爆炸Set.爆炸無視開關)
               animator.GetComponentInParent<遊戲初始化>().comboFinish技能ing = 技能ingSet;
       }
   }
}
