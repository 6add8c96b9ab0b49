/*
 * On state entry, plays aud once through the AudioSource on FollowTag under the animator's
 * grandparent.
 */
using UnityEngine;

public class AudioAPlayInParent : StateMachineBehaviour {

    public AudioClip aud;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.transform.parent.parent.FindChild("FollowTag").GetComponent<AudioSource>().PlayOneShot(aud);
    }
}
