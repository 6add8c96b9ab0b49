/*
 * On state entry or exit, as 觸發時機 selects, sets the static Add水濺起.UpByAnim after delay seconds,
 * using a coroutine hosted on the animator's UseTimeCounter.
 */
using UnityEngine;
using System.Collections;

public class playWaterState : StateMachineBehaviour {


   public 時機 觸發時機;

   //撥放延遲
   public float delay;

  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
      if (觸發時機 == 時機.Enter) {
          animator.GetComponent<UseTimeCounter>().StartCoroutine(AddWater(delay));
      }
  }

    IEnumerator AddWater(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        // This only sets the flag to true; nothing here clears it.
        Add水濺起.UpByAnim = true;

        //開始水噴出
    }



   override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

       if (觸發時機 == 時機.Exit) {
           animator.GetComponent<UseTimeCounter>().StartCoroutine(AddWater(delay));
       }

    }
	
}
