/*
 * Plays aud through the Animator's AudioSource on state entry: as a one-shot when Loop is false,
 * otherwise as the source's looping clip.
 */
using UnityEngine;

public class AtkSound : StateMachineBehaviour {

    public AudioClip aud;
    public bool Loop;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!Loop)
        {
            animator.GetComponent<AudioSource>().loop = false;
            // The one-shot does not use clip, so this drops a looping clip left by the other
            // branch.
            animator.GetComponent<AudioSource>().clip = null;
            animator.GetComponent<AudioSource>().PlayOneShot(aud);
        }
        else
        {
            animator.GetComponent<AudioSource>().loop = true;
            animator.GetComponent<AudioSource>().clip = aud;
            animator.GetComponent<AudioSource>().Play();
        }
    }
}
