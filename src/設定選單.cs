/*
 * Settings panel helper. When shown, it latches the screen-mode button that matches the saved
 * PlayerPrefs values. SetScreen saves a resolution and fullscreen flag, copies the flag into
 * NetWorkManager_Custom.isFull and applies it. MainMenuStart activates the panel and enables this
 * component while its settings button is latched.
 */
using UnityEngine;

using UnityEngine.UI;

public class 設定選單 : MonoBehaviour
{
    Transform Label_視窗大小;
    Transform Label_音量大小;
    Transform Label_鏡頭靈敏度;
    void Awake()
    {
        Label_視窗大小 = transform.FindChild("Label_視窗大小");

        Label_音量大小 = transform.FindChild("Label_音量大小");
        Label_鏡頭靈敏度 = transform.FindChild("Label_鏡頭靈敏度");
    }

	void OnEnable ()
    {
        // Latches the button for the saved mode; windowed latches the child named like "Btn_1366x768"
        // that matches the saved size, and none when no button has that size.
        if (PlayerPrefs.GetInt("全螢幕") == 1)
        {
            Label_視窗大小.FindChild("Btn_全螢幕").GetComponent<MainMenuEventTriggerCtrl>().lach = true;
        }
        else
        {
            print("Btn_" + PlayerPrefs.GetInt("X解析").ToString() + "x" + PlayerPrefs.GetInt("Y解析").ToString());
            Transform 視窗Btn = Label_視窗大小.FindChild("Btn_" + PlayerPrefs.GetInt("X解析").ToString() + "x" + PlayerPrefs.GetInt("Y解析").ToString());
            if (視窗Btn != null)
                視窗Btn.GetComponent<MainMenuEventTriggerCtrl>().lach = true;
        }
    }


    /// <summary>
    /// isFull is stored as 1 or 0; for example SetScreen(1280, 720, false) saves 1280, 720 and 0,
    /// and logs "1280x720,0".
    /// </summary>
    public static void SetScreen(int x ,  int y , bool isFull)
    {
        PlayerPrefs.SetInt("X解析" , x);
        PlayerPrefs.SetInt("Y解析", y);
        PlayerPrefs.SetInt("全螢幕", isFull ? 1 : 0);

        string outp = PlayerPrefs.GetInt("X解析").ToString() + "x" + PlayerPrefs.GetInt("Y解析").ToString() + "," + PlayerPrefs.GetInt("全螢幕");
        
       
        NetWorkManager_Custom.isFull = PlayerPrefs.GetInt("全螢幕")==1? true : false;
        Screen.SetResolution(PlayerPrefs.GetInt("X解析"), PlayerPrefs.GetInt("Y解析"), PlayerPrefs.GetInt("全螢幕") == 1 ? true : false);
        print(outp);
    }
}
