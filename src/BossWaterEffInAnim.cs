using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While its state is active, spawns splash prefabs, with the wait before each one taken in turn
/// from spawntimeArray.
/// </summary>
public class BossWaterEffInAnim : StateMachineBehaviour
{
    public float[] spawntimeArray;
    public GameObject BOSS水濺起Prb;
    private Transform BOSS水濺起;

    /// <summary>
    /// A StateMachineBehaviour can be shared, so this flag and the cached child may cover more than
    /// one state.
    /// </summary>
    private bool playing;
    // The running splash loop, kept so a re-enter or an exit stops it.
    IEnumerator running;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!BOSS水濺起)
        {
            BOSS水濺起 = animator.transform.FindChild("BOSS水濺起");
        }

        if(BOSS水濺起)
        {
            // The coroutine runs on UseTimeCounter, so the animator must have that component.
            if (running != null) animator.GetComponent<UseTimeCounter>().StopCoroutine(running);
            animator.GetComponent<UseTimeCounter>().StartCoroutine(running = playWater());
        }
    }

    IEnumerator playWater()
    {
        playing = true;

        int nowspawntimeArraycount = 0;
        while (true)
        {
            // Waits repeat in a cycle: with {0.5, 1}, spawns come at 0.5, 1.5, 2 and 3 s. An empty
            // array throws on modulo by zero.
            yield return new WaitForSeconds(spawntimeArray[nowspawntimeArraycount % spawntimeArray.Length]);
            // The exit stops the loop; checked after the wait as well, so a loop still waiting
            // when the state ends spawns nothing more.
            if (!playing)
            {
                break;
            }

            GameObject go = (GameObject)Instantiate(BOSS水濺起Prb, BOSS水濺起.position, BOSS水濺起.rotation);
            go.transform.parent = BOSS水濺起;
            nowspawntimeArraycount++;


        }
        nowspawntimeArraycount = 0;

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playing = false;
        if (running != null) animator.GetComponent<UseTimeCounter>().StopCoroutine(running);
    }

}
