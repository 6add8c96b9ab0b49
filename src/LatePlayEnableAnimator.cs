/*
 * Turns on this object's Camera component StartWaitTime seconds (default 1) after Start begins.
 */
using UnityEngine;
using System.Collections;

public class LatePlayEnableAnimator : MonoBehaviour {

    public float StartWaitTime = 1f;
	// Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(StartWaitTime);
        GetComponent<Camera>().enabled = true;
    }
}
