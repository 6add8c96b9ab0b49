/*
 * Declares a component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class 鯊魚灰塵揚起Target : MonoBehaviour {
  

	void Start () {

	}
	
	void Update () {
	     

	}
}
