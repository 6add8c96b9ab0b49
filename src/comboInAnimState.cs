/*
 * Adds one to the animator's combo float when an attack press (left mouse or Joy X) arrives once
 * statelatetime seconds have passed in the state, at most once per entry.
 */
using UnityEngine;



public class comboInAnimState : StateMachineBehaviour {

   

    public float statelatetime;

    bool passOneCall;
    float enterTime;
   override public void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){

       // This resets on every entry, so each entry allows one fresh increment.
       passOneCall = false;
       enterTime = Time.time;
   }


   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       //取得動畫撥放的秒數
       float animTime = Time.time - enterTime;

       if (animTime < statelatetime || passOneCall)
           return;

       Animator anim = animator;

       if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Joy X"))
       {
           // The press counts only when 拔刀 is true and LeftShift, Joy LB, 跳1開關, 調查調查君, 被打 and
           // 死亡ing are all off.
           if (!Input.GetKey(KeyCode.LeftShift)
               && !Input.GetButton("Joy LB")
               && anim.GetBool("拔刀") && !anim.GetBool("跳1開關")
               && !animator.GetComponent<主角_Animator>().調查調查君
               && !anim.GetBool("被打")
               && !anim.GetBool("死亡ing")
               )
           {
               anim.SetFloat("combo", anim.GetFloat("combo") + 1);
               passOneCall = true;
           }

       }

   }
}
