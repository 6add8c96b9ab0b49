/*
 * Eases this object's audio volume each frame toward the effects volume while isfading is set, and
 * toward silence otherwise.
 */
using UnityEngine;

public class fadeLocalVolume : MonoBehaviour {
	
	public bool isfading;
	[SerializeField]
	public AudioSource Myaudiosouce;
	
	void Start () {
		Myaudiosouce=GetComponent<AudioSource>();
		
		
	}
	
	void Update () {
		
		if (Myaudiosouce!=null) {
			Myaudiosouce.volume=Mathf.Lerp(Myaudiosouce.volume,isfading?SoundAndMusicManager.效果音Volume:0,Time.deltaTime*5); 
		}
		

	}
}
