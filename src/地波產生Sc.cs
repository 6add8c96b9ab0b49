/*
 * Plays this object's ParticleSystem after a delay, first setting motion blur to 0.3 and a short
 * shake through 震動's static fields.
 */
using UnityEngine;
using System.Collections;

public class 地波產生Sc : MonoBehaviour {

    ParticleSystem par;

    void Start() {
        par = GetComponent<ParticleSystem>();

    }
	

    void Update() {
	
	}

    //startlate == 嘔吐最前端的位置開始產生的延遲值
    public void Play(float startlate, bool use模糊) {
        // Each call starts its own delayed play, so overlapping calls each fire.
        StartCoroutine(play(startlate, use模糊));
    }

    IEnumerator play(float startlate, bool use模糊) {
        yield return new WaitForSeconds(startlate);
        鏡頭腳本控制.sc.setCinematicEffectsMotionBlur(0.3f);
        // use模糊 turns on both the Y-axis shake and the custom amplitude.
        震動.Y軸_晃動 = use模糊;
        震動.自訂幅度 = use模糊;
        震動.自訂幅度range = new Vector3(0, 0.25f, 0);
        震動.晃動時間 = 0.1f;
        震動.晃動開關_static = true;
        par.Play();
    }

}
