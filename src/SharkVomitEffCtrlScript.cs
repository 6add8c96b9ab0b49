using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the vomit particles under this object after a delay (called by 惡鯊_嘔吐產生腳本).
/// </summary>
public class SharkVomitEffCtrlScript : MonoBehaviour {

    public void play嘔吐(float startlate) {
        StartCoroutine(play(startlate));
    }

    IEnumerator play(float startlate) {
        yield return new WaitForSeconds(startlate);
        foreach (ParticleSystem par in GetComponentsInChildren<ParticleSystem>()) {
            par.Play();
        }
    }
}
