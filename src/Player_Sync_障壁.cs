/*
 * Relays barrier and 調查君 animation changes from the local player to every client through Unity
 * networking Commands and ClientRpcs. Start finds the tagged barrier points and fills parallel
 * arrays with each point's two Animators and its 調查君 object. Each public method calls a Command
 * that checks the index on the server, then a ClientRpc that checks it again and applies the
 * change.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class Player_Sync_障壁 : NetworkBehaviour {

	[SerializeField]
	GameObject[] 障壁陣列 ;

	Animator[] anim_1 , anim_2;
	[SerializeField]
	GameObject[] 調查君;
	public bool 調查調查君 = false;
	int 障壁點Count = 0;
	int 調查君Count = 0;

	void Start() {

		// Counts consecutive tags from 障壁點_P1 up to the first missing one: with P1 and P2 present
		// but no P3, the count is 2, and any P4 after that gap is ignored.
		while (GameObject.FindGameObjectWithTag ("障壁點_P" + (障壁點Count + 1).ToString())) {
			障壁點Count++;
		}

		障壁陣列 = new GameObject[障壁點Count];
		anim_1 = new Animator[障壁點Count];
		anim_2 = new Animator[障壁點Count];
		調查君 = new GameObject[障壁點Count];

		if (障壁陣列.Length > 0) {
			for (int i = 0 ; i < 障壁點Count ; i++) {
				障壁陣列 [i] = GameObject.FindGameObjectWithTag ("障壁點_P" + (i + 1).ToString ());
				// Each barrier point needs at least two Animators among its children, or the [1]
				// lookup throws.
				anim_1 [i] = 障壁陣列 [i].GetComponentsInChildren<Animator> () [0];
				anim_2 [i] = 障壁陣列 [i].GetComponentsInChildren<Animator> () [1];
				調查君 [i] = 障壁陣列 [i].transform.parent.FindChild ("調查君").gameObject;
			}
		}

	}

	public void Play障壁s(int KuID, bool isin)
	{
		CmdProvidelocalEnbitionToServer(KuID, isin);
	}

	bool Is障壁Index(int KuID)
	{
		// Barrier KuID is 1-based, from 1 to the array length, because the Rpc subtracts one; 調查君
		// KuID is 0-based.
		return anim_1 != null && anim_2 != null && KuID >= 1 && KuID <= anim_1.Length && KuID <= anim_2.Length;
	}

	bool Is調查君Index(int KuID)
	{
		return 調查君 != null && KuID >= 0 && KuID < 調查君.Length;
	}

	[Command]
	void CmdProvidelocalEnbitionToServer(int KuID,bool isin)
	{
		if (!Is障壁Index(KuID)) {
			return;
		}
		RpcTransmitlocalEnbition(KuID,isin);
	} 

	[ClientRpc]
	void RpcTransmitlocalEnbition(int KuID,bool isin)
	{
		// Checked again because each client built its own arrays from its own scene in Start.
		if (!Is障壁Index(KuID)) {
			return;
		}
		anim_1[KuID-1].SetBool("進入",isin);
		anim_2[KuID-1].SetBool("進入",isin);
	}  

	public void Play調查君(int KuID,string State, bool SetBoolvalue)
	{
		CmdProvideAnimatToServer(KuID,State, SetBoolvalue);
	}

	[Command]
	void CmdProvideAnimatToServer(int KuID,string State, bool SetBoolvalue)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}
		RpcTransmitAnimat(KuID,State, SetBoolvalue);
	}
		
	[ClientRpc]
	void RpcTransmitAnimat(int KuID,string State, bool SetBoolvalue)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}

		// For "Access" no Animator parameter is set, but 解謎ing and the canvas call still run.
		if (State != "Access") {
			調查君 [KuID].GetComponent<Animator> ().SetBool (State, SetBoolvalue);
		} 

		GetComponent<遊戲初始化> ().解謎ing.SetActive (SetBoolvalue);

		// Opening passes 0 and true; closing passes 1 for normal states and 2 for "Access".
		if (SetBoolvalue) {
			調查君 [KuID].GetComponent<調查君Sc> ().lateSetCanvas (0f, true);
		} else if (State != "Access") {
			調查君 [KuID].GetComponent<調查君Sc> ().lateSetCanvas (1f, false);
		} else {
			調查君 [KuID].GetComponent<調查君Sc> ().lateSetCanvas (2f, false);
		}

	}

	public void Play解謎面板(int KuID, string State, int Level ,bool SetBoolvalue)
	{
		CmdProvide解謎面板toServer(KuID,State, Level ,SetBoolvalue);
	}

	[Command]
	void CmdProvide解謎面板toServer(int KuID,string State, int Level , bool SetBoolvalue)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}
		Rpc解謎面板to(KuID, State , Level , SetBoolvalue);
	}

	[ClientRpc]
	void Rpc解謎面板to(int KuID,string State,int Level, bool SetBoolvalue)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}
		// One State name drives both an integer and a bool parameter.
		調查君 [KuID].GetComponentInChildren<開始解謎> ().GameCtrlAnimator.SetInteger (State, Level);
		調查君 [KuID].GetComponentInChildren<開始解謎> ().GameCtrlAnimator.SetBool (State, SetBoolvalue);
	}

	public void Access解謎面板(int KuID)
	{
		CmdProvideAccess解謎面板解謎面板toServer(KuID);
	}

	[Command]
	void CmdProvideAccess解謎面板解謎面板toServer(int KuID)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}
		RpcAccess解謎面板解謎面板to(KuID);
	}

	[ClientRpc]
	void RpcAccess解謎面板解謎面板to(int KuID)
	{
		if (!Is調查君Index(KuID)) {
			return;
		}
		// Sets Access on every 障礙物Trigger under the 調查君's parent, so triggers under its siblings
		// are included.
		foreach (障礙物Trigger i in 調查君 [KuID].transform.parent.GetComponentsInChildren<障礙物Trigger> ()) {
			i.Access = true;
		}
	}
		
}
