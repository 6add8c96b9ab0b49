/*
 * Keeps nine transforms of a networked player in step across clients, along with its trail
 * renderers' on/off state. On the owning client each fixed step, the nine positions and the
 * trail's enabled flag go to the server through a command. The server stores them in sync
 * variables, which replicate to the other clients. On every copy that is not the local player, the
 * transforms are eased toward the replicated positions and the trails take the replicated flag.
 */
using UnityEngine;
using UnityEngine.Networking;
using XInputDotNetPure;

/// <summary>
/// The 0.01 s send interval sets how often changed sync variables on this channel are pushed to
/// clients.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class Pllayer_Sync_Position : NetworkBehaviour{

	/// <summary>
	/// Written only by the command on the server; it mirrors the owner's 刀軌.enabled.
	/// </summary>
	[SyncVar]
	private bool TrailEnabled;

	/// <summary>
	/// syncPos through syncPos8 pair by index with myTransform through myTransform8.
	/// </summary>
	[SyncVar]
	private Vector3 syncPos;
	[SyncVar]
	private Vector3 syncPos1;
	[SyncVar]
	private Vector3 syncPos2;
	[SyncVar]
	private Vector3 syncPos3;
	[SyncVar]
	private Vector3 syncPos4;
	[SyncVar]
	private Vector3 syncPos5;
	[SyncVar]
	private Vector3 syncPos6;
	[SyncVar]
	private Vector3 syncPos7;
	[SyncVar]
	private Vector3 syncPos8;

	[SerializeField]private Transform myTransform;
	[SerializeField]private Transform myTransform1;
	[SerializeField]private Transform myTransform2;
	[SerializeField]private Transform myTransform3;
	[SerializeField]private Transform myTransform4;
	[SerializeField]private Transform myTransform5;
	[SerializeField]private Transform myTransform6;
	[SerializeField]private Transform myTransform7;
	[SerializeField]private Transform myTransform8;

	[SerializeField]private TrailRenderer 刀軌;
	[SerializeField]private float lerpRate = 10;
	float[] DistanceFix = new float[9];

	/// <summary>
	/// Only one of the two calls acts on a given object: sending runs only for the local player and
	/// easing only for the other copies.
	/// </summary>
	void FixedUpdate () {
		TransmitPosition();
		LerpPosition();
	}
	   
	void LerpPosition(){
		if(!isLocalPlayer){
			DistanceFix[0] = Vector3.Distance(myTransform.position,syncPos);
			// The blend factor grows with the gap. With a 0.02 s step and lerpRate 10, a gap of 0
			// moves 20% of the way. A gap of 4 gives 0.2×5 = 1, and Vector3.Lerp clamps t, so any
			// gap of 4 or more snaps at once.
			myTransform.position = Vector3.Lerp(myTransform.position , syncPos , Time.deltaTime * lerpRate * (1f+DistanceFix[0]));
			DistanceFix[1] = Vector3.Distance(myTransform1.position,syncPos1);
			myTransform1.position = Vector3.Lerp(myTransform1.position , syncPos1 , Time.deltaTime * lerpRate * (1f+DistanceFix[1]));
			DistanceFix[2] = Vector3.Distance(myTransform2.position,syncPos2);
			myTransform2.position = Vector3.Lerp(myTransform2.position , syncPos2 , Time.deltaTime * lerpRate * (1f+DistanceFix[2]));
			DistanceFix[3] = Vector3.Distance(myTransform3.position,syncPos3);
			myTransform3.position = Vector3.Lerp(myTransform3.position , syncPos3 , Time.deltaTime * lerpRate *(1f+DistanceFix[3]));
			DistanceFix[4] = Vector3.Distance(myTransform4.position,syncPos4);
			myTransform4.position = Vector3.Lerp(myTransform4.position , syncPos4 , Time.deltaTime * lerpRate * (1f+DistanceFix[4]));
			DistanceFix[5] = Vector3.Distance(myTransform5.position,syncPos5);
			myTransform5.position = Vector3.Lerp(myTransform5.position , syncPos5 , Time.deltaTime * lerpRate * (1f+DistanceFix[5]));
			DistanceFix[6] = Vector3.Distance(myTransform6.position,syncPos6);
			myTransform6.position = Vector3.Lerp(myTransform6.position , syncPos6 , Time.deltaTime * lerpRate * (1f+DistanceFix[6]));
			DistanceFix[7] = Vector3.Distance(myTransform7.position,syncPos7);
			myTransform7.position = Vector3.Lerp(myTransform7.position , syncPos7 , Time.deltaTime * lerpRate * (1f+DistanceFix[7]));
			DistanceFix[8] = Vector3.Distance(myTransform8.position,syncPos8);
			myTransform8.position = Vector3.Lerp(myTransform8.position , syncPos8 , Time.deltaTime * lerpRate * (1f+DistanceFix[8]));

			// Needs 刀軌 to have at least two children, each with a TrailRenderer.
			刀軌.enabled = TrailEnabled; 
			刀軌.transform.GetChild(0).GetComponent<TrailRenderer>().enabled = TrailEnabled;
			刀軌.transform.GetChild(1).GetComponent<TrailRenderer>().enabled = TrailEnabled;
		}
	}

	/// <summary>
	/// Runs on the server when the owning client calls it.
	/// </summary>
	[Command]
	void CmdProvidePositionToServer(bool enb , Vector3 pos,Vector3 pos1,Vector3 pos2,Vector3 pos3,Vector3 pos4,
		Vector3 pos5,Vector3 pos6,Vector3 pos7,Vector3 pos8){
		TrailEnabled = enb;

		syncPos = pos;
		syncPos1 = pos1;
		syncPos2 = pos2;
		syncPos3 = pos3;
		syncPos4 = pos4;
		syncPos5 = pos5;
		syncPos6 = pos6;
		syncPos7 = pos7;
		syncPos8 = pos8;
	}
		
	/// <summary>
	/// On an instance with no client running, this method does nothing.
	/// </summary>
	[ClientCallback]
	void TransmitPosition(){
		if(NetworkClient.active){
			if(isLocalPlayer)
				CmdProvidePositionToServer(刀軌.enabled,myTransform.position,myTransform1.position,myTransform2.position,myTransform3.position,myTransform4.position,
					myTransform5.position,myTransform6.position,myTransform7.position,myTransform8.position);
		}
	}


}
