/*
 * Writes one animator parameter on each update of its state. With isLate, the bool write waits
 * until a chain of 0.05 s timer steps on UseTimeCounter has counted timeTmp up to lateTime. Floats
 * ignore isLate and are written every frame.
 */
using UnityEngine;
using System.Collections;

public class StateLachSet : StateMachineBehaviour
{
    public string ParName = string.Empty;
    public bool bool參數;
    public float Float參數 = 0.1f;
    public bool isBool;
    public bool isLate;
    public float lateTime;
    float timeTmp;
    // The timer chain's running step, kept so a re-enter stops it.
    IEnumerator running;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // Resetting the count on each entry makes every visit wait the full lateTime again.
        timeTmp = 0;
        if (isLate)
        {
            if (running != null) animator.GetComponent<UseTimeCounter>().StopCoroutine(running);
            animator.GetComponent<UseTimeCounter>().StartCoroutine(running = Timer(animator));
        }
	}
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (isBool)
        {
            if (!isLate)
            { 
                animator.SetBool(ParName, bool參數);
            }
            else
            {
                // With lateTime 0.2 the bool is first written after about four 0.05 s ticks,
                // around 0.2 s after entry. A lateTime of 0 or less passes on the first update.
                if (timeTmp < lateTime)
                {
                    return;
                }
                animator.SetBool(ParName, bool參數);
            }
        }
        else
        {
            animator.SetFloat(ParName, Float參數);
        }
    }
    /// <summary>
    /// Each tick adds 0.05. While the count is still below lateTime, it starts a fresh Timer and
    /// stores it in running so the next entry can stop it.
    /// </summary>
    IEnumerator Timer(Animator animator)
    {
        yield return new WaitForSeconds(0.05f);
        timeTmp += 0.05f;
        if (timeTmp < lateTime)
        {
            animator.GetComponent<UseTimeCounter>().StartCoroutine(running = Timer(animator));
        }
        else
        {
            animator.GetComponent<UseTimeCounter>().StopCoroutine(Timer(animator));
        }
    }
}
