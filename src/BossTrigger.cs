using UnityEngine;

public class BossTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider co)
    {
        // Any PlayerTarget entering restarts Go; it has no run-once guard.
        if(co.tag == "PlayerTarget")
        {
            BOSS登場.sc.Go();
        }
    }
}
