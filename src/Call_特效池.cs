/*
 * Plays a particle effect on every client. A caller runs PlayEff, which sends a Command to the
 * server. The server checks the index and timings, then sends an Rpc so that each client waits,
 * spawns the prefab, plays it and destroys it later. The static sc points at whichever instance
 * last ran Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class Call_特效池 : NetworkBehaviour {
	public GameObject[] ParticleArray = new GameObject[]{};
	public static Call_特效池 sc;
	void Awake() {
		sc = this;
	}
	public void PlayEff(int id,Vector3 pos,Quaternion rot,float latetime,float destroytime,params Color[] Setcolor) {
		CmdPlayEff(id,pos,rot,latetime,destroytime,Setcolor);
	}
	[Command]
	void CmdPlayEff(int id,Vector3 pos,Quaternion rot,float latetime,float destroytime,params Color[] Setcolor) {
		if (!IsValidEff(id,latetime,destroytime)) {
			return;
		}
		RpcPlayEff(id,pos,rot,latetime,destroytime,Setcolor);
	}
	[ClientRpc]
	void RpcPlayEff(int id,Vector3 pos,Quaternion rot,float latetime,float destroytime,params Color[] Setcolor) {
		StartCoroutine(latePlayEff(id,pos,rot,latetime,destroytime,Setcolor));
	}
	bool IsValidEff(int id,float latetime,float destroytime) {
		if (ParticleArray == null || id < 0 || id >= ParticleArray.Length || ParticleArray[id] == null) {
			return false;
		}
		// NaN or infinite times are rejected, so WaitForSeconds and Destroy only ever get finite
		// values.
		if (float.IsNaN(latetime) || float.IsInfinity(latetime) || float.IsNaN(destroytime) || float.IsInfinity(destroytime)) {
			return false;
		}
		return true;
	}
	IEnumerator latePlayEff(int id,Vector3 pos,Quaternion rot,float latetime,float destroytime,params Color[] Setcolor) {
		// Checked again on each client, against that client's own ParticleArray.
		if (!IsValidEff(id,latetime,destroytime)) {
			yield break;
		}
		yield return new WaitForSeconds(latetime);
		GameObject go = Instantiate(ParticleArray[id],pos,rot) as GameObject;
		// The prefab's root object needs a ParticleSystem component.
		go.GetComponent<ParticleSystem>().Play();
		Destroy(go,destroytime);
	}
	// Use this for initialization
	void Start () {
		transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
