/*
 * Handles three state kinds, chosen by 集氣Typ. Start launches a coroutine on the animator's
 * UseTimeCounter; after half a second, and only if 集氣ing is still set, it plays sound 23 and
 * effect 5 at ShadowTag and raises both static counters by one step. Stop halts that coroutine and
 * clears 集氣ing. Reset returns 傷害顯示And怪物AI.Skill2_集氣 to 1 and 技能2_集氣.SetRate to 5.
 */
using UnityEngine;
using System.Collections;


public class 呼叫Skill2_TimerCounter : StateMachineBehaviour {

    public GameObject 階段特效;

    Animator myanim;

    public static bool 集氣ing = false;

    public 集氣Type 集氣Typ;

    /// <summary>
    /// The running half-second wait, static like 集氣ing, so the Stop state's behaviour stops the
    /// one the Start state's behaviour began.
    /// </summary>
    static IEnumerator 集氣Counter;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // The coroutine reads myanim, so it uses the animator of the latest entry.
        myanim = animator;

        //每隔0.5秒集氣一格,集滿3格
        switch (集氣Typ) {
            case 集氣Type.Start:
                集氣Counter = Skill2Counter();
                animator.GetComponent<UseTimeCounter>().StartCoroutine(集氣Counter);
                集氣ing = true;
                break;

            case 集氣Type.Stop:
                //強制終止
                if (集氣Counter != null) animator.GetComponent<UseTimeCounter>().StopCoroutine(集氣Counter);
                集氣ing = false;
                break;

            case 集氣Type.Reset:
                傷害顯示And怪物AI.Skill2_集氣 = 1;
                技能2_集氣.SetRate = 5;
                break;
        }
        
    }

    IEnumerator Skill2Counter() {
        yield return new WaitForSeconds(0.5f);
        if (集氣ing) {
            
            // A step happens only while Skill2_集氣 is 3 or less; for example, one step after Reset
            // turns 1 and 5 into 2 and 10.
            if (傷害顯示And怪物AI.Skill2_集氣 <= 3) {

                myanim.transform.root.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(23, 0);

                Transform 影子tag = myanim.transform.parent.FindChild("ShadowTag");

                myanim.transform.root.GetComponent<Player_Sync_Enable>().PlayEff(5 ,影子tag.position, Quaternion.identity);

                傷害顯示And怪物AI.Skill2_集氣++;
                技能2_集氣.SetRate += 5;
            }
        }

    }

}
