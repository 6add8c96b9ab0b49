/*
 * Counts a text label smoothly up toward a network-synced integer every frame.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

	[NetworkSettings(channel=0,sendInterval=0.01f)]
public class 數字特效 : NetworkBehaviour
{
	[SyncVar]
	public int 數字;
	private float 數字tmp;
	public Text TargetText;
	// Update is called once per frame
	void Update ()
	{
			if(數字tmp < 數字)
			{
					// Each frame closes deltaTime×10 of the remaining gap; for example, a gap of
					// 100 at 0.02s adds 20.
					數字tmp += Time.deltaTime*(數字-數字tmp)*10;
			}
			else
			{
					// Decreases and equality snap straight to the target.
					數字tmp = 數字;
			}
			TargetText.text = Mathf.RoundToInt(數字tmp).ToString();
	}
}
