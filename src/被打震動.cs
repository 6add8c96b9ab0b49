using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the animator's transform with random local offsets for setTime seconds, then puts it back
/// where it started.
/// </summary>
public class 被打震動 : StateMachineBehaviour
{
    /// <summary>
    /// Shared by both coroutines: the timer clears it and the shake loop ends on it, so overlapping
    /// hits can stop each other early.
    /// </summary>
    bool 震動ing = false;
    public float setTime = 0.3f;
    public float 幅度 = 2f;
    /// <summary>
    /// The resting position and the running shake loop, so a new hit stops the earlier loop and
    /// puts the transform back before shaking from there.
    /// </summary>
    Vector3 oldLocPos;
    IEnumerator 震動Loop;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.GetComponent<UseTimeCounter>().StartCoroutine(震動(animator.transform));
	}

    IEnumerator 震動(Transform tr)
    {
        震動ing = true;
        if (震動Loop != null) { tr.GetComponent<UseTimeCounter>().StopCoroutine(震動Loop); tr.localPosition = oldLocPos; }
        震動Loop = 震動Start(tr);
        tr.GetComponent<UseTimeCounter>().StartCoroutine(震動Loop);
        yield return new WaitForSeconds(setTime);
        震動ing = false;
    }
    IEnumerator 震動Start(Transform tr)
    {
        oldLocPos = tr.localPosition;
        while (震動ing)
        { 
            // Waiting zero seconds resumes on the next frame, so the offset is redrawn once per
            // frame.
            yield return new WaitForSeconds(0);

            // Each axis moves up to ±0.01 × 幅度; with the default 2 that is ±0.02 units.
            tr.localPosition = oldLocPos + new Vector3(
                UnityEngine.Random.Range(-0.01f,0.01f) * 幅度,
                UnityEngine.Random.Range(-0.01f, 0.01f) * 幅度,
                UnityEngine.Random.Range(-0.01f, 0.01f) * 幅度);
            
        }
        tr.localPosition = oldLocPos;
        震動Loop = null;
    }
}
