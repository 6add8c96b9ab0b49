/*
 * Each frame, this button is interactable only when the sibling RoomName text is non-empty.
 */
using UnityEngine;

using UnityEngine.UI;

public class 判斷有沒有找到房間 : MonoBehaviour
{
	void Update ()
    {
        Button connectBtn = GetComponent<Button>();
        Text text = transform.parent.FindChild("RoomName").GetComponent<Text>();
        connectBtn.interactable = text.text == string.Empty ? false : true;
	}
}
