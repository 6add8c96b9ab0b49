/*
 * Makes a lamp flicker. Start switches off the light, the flare and the emission, then waits a
 * random 0–2.5s. After that, Repeating runs bursts of on/off flashes with random durations and
 * restarts itself after every burst, so it never stops.
 */
using UnityEngine;
using System.Collections;

public class 路燈閃爍 : MonoBehaviour {
	public GameObject 喳喳;
	public Light lighting;
	public Renderer ren;
	// Use this for initialization
	IEnumerator Start () {
		lighting.enabled = false;
		lighting.GetComponent<LensFlare> ().enabled = false;
		if (ren.material.HasProperty ("_EmissionColor")) {
			ren.material.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
		}
		yield return new WaitForSeconds (Random.Range (0, 2.5f));
		StartCoroutine (Repeating());
	}
	IEnumerator Repeating(){
		// Random.Range(1,51)%4 yields 0–3, and the bound is redrawn at every check, so the burst
		// length varies.
		for (int i=0; i<=Random.Range(1, 51)%4; i++) {
			lighting.enabled = true;
			lighting.GetComponent<LensFlare> ().enabled = true;
			if (ren.material.HasProperty ("_EmissionColor")) {
				// Emission is only set when the shader has that property.
				ren.material.SetColor("_EmissionColor", new Color(2.0f, 1.4f, 0.4f));
			}
			yield return new WaitForSeconds (Random.Range (0.5f, 2.0f));
			lighting.enabled = false;
			lighting.GetComponent<LensFlare> ().enabled = false;
			if (ren.material.HasProperty ("_EmissionColor")) {
				ren.material.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
			}
			yield return new WaitForSeconds (Random.Range (0.2f, 0.8f));
		}
		StartCoroutine (Repeating());
	}
}
