/*
 * On state entry, waits SetAbout.latetime seconds in a coroutine on the animator's UseTimeCounter,
 * then calls Play新刀軌 with SetAbout.setvalue on the Player_Sync_Enable above the animator, which is
 * looked up once and cached.
 */
using UnityEngine;
using System.Collections;

public class 新刀軌Play : StateMachineBehaviour {

    private Player_Sync_Enable rootMgr;
    [System.Serializable]
    public struct 設定參數
    {
        public bool setvalue;
        public float latetime;       
    }
    public 設定參數 SetAbout;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (rootMgr == null)
        {
            rootMgr = animator.GetComponentInParent<Player_Sync_Enable>();
        }
   
        animator.GetComponent<UseTimeCounter>().StartCoroutine(latePlay());

    }


    IEnumerator latePlay()
    {

        yield return new WaitForSeconds(SetAbout.latetime);
        rootMgr.Play新刀軌(SetAbout.setvalue);
    }

}
