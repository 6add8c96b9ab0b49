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
			Myaudiosouce.volume=Mathf.Lerp(Myaudiosouce.volume,isfading?1:0,Time.deltaTime*5); 
			// Multiplying after the lerp feeds the scaled value into the next frame's lerp, so a
			// global volume below 1 pulls the volume down over time.
			Myaudiosouce.volume=Myaudiosouce.volume*SoundAndMusicManager.效果音Volume;
		}
		

	}
}
