using UnityEngine;

public class 播放粒子_combo : StateMachineBehaviour {


    
   //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

       // The comboEff component is expected exactly two levels above the animator object.
       comboEff Ceff_cs = animator.gameObject.transform.parent.parent.gameObject.GetComponent<comboEff>();

       Ceff_cs.產生combosw = true;
   }
}
