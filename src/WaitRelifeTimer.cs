/*
 * Runs a five-second countdown on state entry. It shows the death message, then a coroutine on the
 * animator's UseTimeCounter decrements and displays the count once a second. At zero it fills the
 * HP image, sets MP to 0, clears 死亡等待起身 and releases the lock. Exiting the state hides the death
 * message.
 */
using UnityEngine;
using System.Collections;

public class WaitRelifeTimer : StateMachineBehaviour {

    public int GetWaitTime;

    Transform dieui;


    public static bool reseting = false;

   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

        // The static reseting flag, shared by every instance, blocks a second countdown until the
        // running one reaches zero.
        if (reseting) return;

        if (dieui == null)
            dieui = GameObject.Find("UIMessage").transform;

        GetWaitTime = 5;
        dieui.GetComponent<UIMessage>().SetText(GetWaitTime.ToString("0"));

        animator.GetComponent<UseTimeCounter>().StartCoroutine(counterRelife(animator));

      
        dieui.GetComponent<UIMessage>().SetMessage(1 , true);

        reseting = true;
	}

    const float loop = 1f;

    IEnumerator counterRelife(Animator animator)
    {
        while (true)
        {

            // The wait comes before the decrement, so the 5 shown at entry becomes 4 after one
            // second and 0 after five.
            yield return new WaitForSeconds(loop);

            GetWaitTime -= 1;

            dieui.GetComponent<UIMessage>().SetText(GetWaitTime.ToString("0"));

            if (GetWaitTime <= 0)
            {
                //先把頭像Ci到滿血狀態
                animator.GetComponentInParent<Player_Sync_Value>().Hp.fillAmount = 1;
                animator.GetComponent<主角_Animator>().MpnowValue = 0;
                animator.SetBool("死亡等待起身", false);

                GetWaitTime = 0;
                reseting = false;
                break;
            }
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

    }

  override public void OnStateExit(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){

        Transform DieUI = GameObject.Find("UIMessage").transform;

        DieUI.GetComponent<UIMessage>().SetMessage(1, false);
    }
}
