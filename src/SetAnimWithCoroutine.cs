using UnityEngine;
using System.Collections;

/// <summary>
/// Writes one bool or float parameter waittime seconds after the state is entered, using a
/// coroutine on the animator's UseTimeCounter.
/// </summary>
public class SetAnimWithCoroutine : StateMachineBehaviour
{
    public string ParName = string.Empty;
    public bool bool參數;
    public float Float參數 = 0.1f;
    public bool isBool;
    public float waittime;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.GetComponent<UseTimeCounter>().StartCoroutine(Setle(animator));
	}
    IEnumerator Setle(Animator animator)
    {
        // The write happens even if the state has already been left before the wait ends.
        yield return new WaitForSeconds(waittime);
        if (isBool)
        {
            animator.SetBool(ParName, bool參數);
        }
        else
        {
            animator.SetFloat(ParName, Float參數);
        }
    }
}
