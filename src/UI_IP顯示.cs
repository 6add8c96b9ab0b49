using UnityEngine;
using UnityEngine.UI;

public class UI_IP顯示 : MonoBehaviour {

	Text IPApprar;

	// Use this for initialization
	void Start () {
		IPApprar=GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so address changes show up without a restart.
		IPApprar.text="區網IP："+Network.player.ipAddress;
	}
}
