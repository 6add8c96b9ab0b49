/*
 * Button click handler that sets the screen resolution from the clicked button's GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnMyName : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(SendNameToSetScreen);        
    }


    public void SendNameToSetScreen()
    {
        if (gameObject.name == "Btn_全螢幕")
        {
            // The button named Btn_全螢幕 selects 1366x768 fullscreen.
            設定選單.SetScreen(1366,768,true);            
        }
        else
        {
            // This drops the first four characters and splits on 'x'. A name such as Btn_1280x720
            // gives 1280 and 720, windowed.
            var v = gameObject.name.Substring(4, gameObject.name.Length - 4).Split('x');
            設定選單.SetScreen(int.Parse(v[0]), int.Parse(v[1]), false);
        }
    }
	
}
