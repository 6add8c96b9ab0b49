/*
 * Swaps this object's Image sprite by index and relabels its child text.
 */
using UnityEngine;
using UnityEngine.UI;

public class 放置Sprite : MonoBehaviour {

	// Use this for initialization
	Image myimg;
	public Sprite[] sprite=new Sprite[0];
	void Awake () {
		myimg=GetComponent<Image>();
	}
	public void ChangeSprite(int id)
	{
		myimg.sprite=sprite[id];
		// The label is one-based, so id 2 shows PLAYER 3.
		transform.FindChild("PlayerLabel").GetComponent<Text>().text="PLAYER "+(id+1);
	}
}
