/*
 * Plays the 音波 particles with its animator's 噴 flag on for 2.5 seconds, and sets 咬 on a second
 * animator.
 */
using UnityEngine;
using System.Collections;

public class 產生音波 : MonoBehaviour {
    public ParticleSystem 音波;
    public Animator 咬;

	void Start () {

	}
	
	void Update () {
	
	}

    public void 產生()
    {
        音波.Play();
        音波.GetComponent<Animator>().SetBool("噴", true);
        StartCoroutine( 收回() );
    }

    IEnumerator 收回()
    {
        yield return new WaitForSeconds( 2.5f );
        音波.GetComponent<Animator>().SetBool("噴", false);
    }

    public void 咬咬()
    {
        // Only sets 咬 to true; this class never clears it.
        咬.SetBool("咬", true);
    }
}
