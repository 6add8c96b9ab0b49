/*
 * Gives the player's capsule collider to every Cloth under this object so the cloth collides with
 * the player's body.
 */
using UnityEngine;
using System.Collections;

public class findCharColliderInCloth : MonoBehaviour {


CapsuleCollider[] cap=new CapsuleCollider[1];

	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
 if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
                        {
			    cap[0]=GameObject.FindGameObjectWithTag("PlayerAnimator").transform.parent.GetComponent<CapsuleCollider>();
			var clos= GetComponentsInChildren<Cloth>();
			foreach (var clo in clos) {
				clo.capsuleColliders=new CapsuleCollider[1];
				clo.capsuleColliders=cap;
			}
		}else {
			// Until an object is tagged PlayerAnimator, Start restarts itself and checks again
			// every half second.
			StartCoroutine(Start());
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
