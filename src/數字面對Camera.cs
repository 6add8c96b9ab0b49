/*
 * Turns this object to face the player camera every frame, optionally keeping only its yaw. Start
 * retries every 0.1s until a PlayerAnimator-tagged object exists, then takes 主角Camera from under
 * that object's great-grandparent.
 */
using UnityEngine;
using System.Collections;

public class 數字面對Camera : MonoBehaviour {
	public bool OnlyYFollow;
	public GameObject cameraToLookAt;

	// Use this for initialization
	IEnumerator Start () {
		if(GameObject.FindGameObjectWithTag("PlayerAnimator")){
			cameraToLookAt = GameObject.FindGameObjectsWithTag("PlayerAnimator")[0].transform.parent.parent.parent.FindChild("主角Camera").gameObject;
		}
		else{
			yield return new WaitForSeconds (0.1f);
			StartCoroutine(Start());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(cameraToLookAt != null)
		{
			transform.LookAt(cameraToLookAt.transform.position);
			// LookAt aims the forward axis at the camera, and the 180° turn makes the front face
			// it.
			transform.Rotate(0, 180, 0);
			if(OnlyYFollow)
			{
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);

			}
		}
	}
}
