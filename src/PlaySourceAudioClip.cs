/*
 * Plays the AudioSource's assigned clip once with PlayOneShot when Start runs.
 */
using UnityEngine;

public class PlaySourceAudioClip : MonoBehaviour {


    void Start()
    {
        GetComponent<AudioSource>().PlayOneShot(
GetComponent<AudioSource>().clip);

        
    }
}
