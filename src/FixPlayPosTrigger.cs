/*
 * While a collider tagged PlayerTarget stays inside this trigger, sets that collider's y to
 * setyvalue every 0.1 s, keeping its x and z. Leaving the trigger clears fixCalling, which ends
 * the loop.
 */
using UnityEngine;
using System.Collections;

public class FixPlayPosTrigger : MonoBehaviour {

    public float setyvalue;
    private bool fixCalling;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerStay(Collider co)
    {

        // OnTriggerStay fires every physics step, so fixCalling keeps a second CallFix from
        // starting.
        if (co.tag == "PlayerTarget" && !fixCalling)
        {            
            StartCoroutine(CallFix(co));
        }
    }
    void OnTriggerExit(Collider co)
    {
        if (co.tag == "PlayerTarget")
        {
            fixCalling = false;
        }
    }
    IEnumerator CallFix(Collider co)
    {
        if (fixCalling)
            yield break;

        fixCalling = true;
        // The flag is checked only before each wait, so one more snap can land up to 0.1 s after
        // the exit.
        while (fixCalling)
        {
            yield return new WaitForSeconds(.1f);
            print("Fixing");
            co.transform.position = new Vector3(co.transform.position.x, setyvalue, co.transform.position.z);
        }
        
    }


}
