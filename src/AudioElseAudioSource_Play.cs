/*
 * On state entry, looks up the AudioSource at ChildPath under the animator's transform and plays
 * Clip once through it.
 */
using UnityEngine;

public class AudioElseAudioSource_Play : StateMachineBehaviour {

    public AudioClip Clip;
    public string ChildPath = string.Empty;

    AudioSource Source;
    public override void OnStateEnter(Animator animator , AnimatorStateInfo stateInfo , int layerIndex)
    {
        Source = animator.transform.FindChild(ChildPath).GetComponent<AudioSource>();
        Source.PlayOneShot(Clip);
    }
}
