/*
 * Extends UNET's NetworkManager to run the main menu's start, connection and quit buttons and to
 * reset game state when scene 0 loads. Each scene-0 load reruns loadButtonFix, which removes a
 * second NtMgr-tagged object, copies UI and button references from the NtMgrObjTmp on the main
 * camera, and rebinds the click handlers. Single player hosts on localhost:5555. Hosting uses port
 * 7777, and joining reads the typed IP, starts a client, and reloads scene 0 if no other scene has
 * loaded after 10 s. Two buttons only raise flags that Update later turns into calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

using UnityEngine.UI;

public class NetWorkManager_Custom : UnityEngine.Networking.NetworkManager
{
    /// <summary>
    /// Static copy of the inspector flag DemoVercheck, so other classes such as MainMenuStart can
    /// read it without a reference.
    /// </summary>
    public static bool DemoVer = false;
    public bool DemoVercheck;
    private void OnEnable()
    {
        DemoVer = DemoVercheck;
    }

    /// <summary>
    /// Set by single player and the demo start and cleared by 連線模式; while it is true, Update leaves
    /// the pending connection flags untouched.
    /// </summary>
    public static bool 單機;
    public bool 連線lach;

    public bool OnLinechecker;
    public bool OnLinechecker等待連線;
    public bool OnLinechecker確定連接;

    float TimeTmp = 0;

    public Button[] bt = new Button[8];

    public Animator 黑頻;
    public GameObject UI1;
    public GameObject UI2;
    public GameObject UI3;
    public GameObject UI4;
    /// <summary>
    /// Tags whose objects StopHostSet destroys along with the 怪物_惡鯊 ones.
    /// </summary>
    string[] MonSterTags = {"MonSterCount_1_開始地區", "MonSterCount_2_懸崖地區", "MonSterCount_3_停車廠區域", "MonSterCount_4_廣場區域" };
    bool OneFind = false;
    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
            // loaded false marks being back at the menu; 連線模式Loading checks it to detect a join
            // that never left scene 0.
            loaded = false;
            攻擊判定Ver2.攻擊判定V2開關 = false;
            // The next game must not start paused (left from the pause menu) nor with the last
            // game's monster counts (the plaza barrier would take them as monsters cleared).
            遊戲初始化.Pusing = false;
            GameStartSetting.MonSterCount_1_Count = GameStartSetting.MonSterCount_2_Count = GameStartSetting.MonSterCount_3_Count = GameStartSetting.MonSterCount_4_Count = 0;
            TimeTmp = 0;
            OneFind = false;
            StartCoroutine(loadButtonFix());
        }
        else
        {
            loaded = true;
            // Both in-game exit buttons call StopHostSet, which destroys the networked objects and
            // stops the host.
            GameObject.Find("GameUI/離開").GetComponent<Button>().onClick.AddListener(() => { StopHostSet(); });
            GameObject.Find("GameUI/選角介面/UIGroup/離開遊戲").GetComponent<Button>().onClick.AddListener(() => { StopHostSet(); });
        }
    }

    public void StopHostSet()
    {
        GameObject[] tmps = GameObject.FindGameObjectsWithTag("怪物_惡鯊");
        foreach (GameObject tmp in tmps)
        {
            Destroy(tmp);
        }

        foreach (string n in MonSterTags)
        {
            GameObject[] tmpss = GameObject.FindGameObjectsWithTag(n);
            foreach (GameObject tmp in tmpss)
            {
                Destroy(tmp);
            }
        }
        
        // FindObjectsOfType returns only active objects, so inactive objects with a
        // NetworkIdentity are not destroyed here.
        UnityEngine.Networking.NetworkIdentity[] ALLNOB = FindObjectsOfType(typeof(UnityEngine.Networking.NetworkIdentity))  as UnityEngine.Networking.NetworkIdentity[];
        foreach (UnityEngine.Networking.NetworkIdentity tmp in ALLNOB)
        {
            Destroy(tmp.gameObject);
        }

        base.StopHost();
    }
    IEnumerator loadButtonFix()
    {

        // Waits 0.1 s before searching. If two objects are tagged NtMgr, the one at index 1 is
        // destroyed.
        yield return new WaitForSeconds(0.1f);
        GameObject[] ntmgs = GameObject.FindGameObjectsWithTag("NtMgr");
        if (ntmgs.Length > 1)
        {
            Destroy(ntmgs[1]);
        }
        // References are copied only when a MainCamera-tagged object exists; OneFind is cleared on
        // each scene-0 load before this runs, so each load copies at most once.
        if (GameObject.FindGameObjectWithTag("MainCamera") && OneFind == false)
        {

            
            OneFind = true;
            NtMgrObjTmp nt = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NtMgrObjTmp>();
            黑頻 = nt.黑頻.GetComponent<Animator>();
            UI1 = nt.UI1;
            UI2 = nt.UI2;
            UI3 = nt.UI3;
            UI4 = nt.UI4;
            for (int i = 0; i < bt.Length; i++)
            {
                bt[i] = nt.bt[i];
            }

            
        }

        
        yield return new WaitForSeconds(0.3f);

        // RemoveAllListeners clears only listeners added in code, so repeated loads don't stack
        // handlers; handlers set in the inspector stay.
        for (int i = 0; i < bt.Length; i++)
        {
            bt[i].onClick.RemoveAllListeners();
        }



        // Each index binds a fixed handler, so the button order in NtMgrObjTmp.bt must match this
        // list.
        bt[0].GetComponent<Button>().onClick.AddListener(單人模式);
        bt[1].GetComponent<Button>().onClick.AddListener(連線模式);
        bt[2].GetComponent<Button>().onClick.AddListener(網際網路);
        bt[3].GetComponent<Button>().onClick.AddListener(SetBool等待連線);
        bt[4].GetComponent<Button>().onClick.AddListener(連接房間);
        bt[5].GetComponent<Button>().onClick.AddListener(返回1);
        bt[6].GetComponent<Button>().onClick.AddListener(SetBool確定連接);
        bt[7].GetComponent<Button>().onClick.AddListener(返回2);
        bt[8].GetComponent<Button>().onClick.AddListener(返回3);
        bt[9].GetComponent<Button>().onClick.AddListener(離開遊戲);
    }

    void Start()
    {

        // GetInt returns 0 for a missing key, so the first launch writes the defaults: 1366×768
        // fullscreen, volumes and sensitivities of 1, and applies that resolution.
        if (PlayerPrefs.GetInt("初次載入遊戲") == 0)
        {
            PlayerPrefs.SetInt("初次載入遊戲", 1);

            PlayerPrefs.SetInt("X解析", 1366);
            PlayerPrefs.SetInt("Y解析", 768);
            PlayerPrefs.SetInt("全螢幕", 1);

            PlayerPrefs.SetFloat("背景音量", 1f);
            PlayerPrefs.SetFloat("效果音量", 1f);
            SoundAndMusicManager.背景音Volume = 1f;
            SoundAndMusicManager.效果音Volume = 1f;
            PlayerPrefs.SetFloat("滑鼠靈敏度", 1f);
            PlayerPrefs.SetFloat("搖桿靈敏度", 1f);
            SoundAndMusicManager.靈敏度_Mouse = 1f;
            SoundAndMusicManager.靈敏度_JoyStick = 1f;

            Screen.SetResolution(PlayerPrefs.GetInt("X解析"), PlayerPrefs.GetInt("Y解析"), PlayerPrefs.GetInt("全螢幕") == 1 ? true : false);
        }
        isFull = PlayerPrefs.GetInt("全螢幕") == 1 ? true : false;
        // The demo build rewrites the same defaults on every start and immediately hosts a local
        // game on localhost:5555 behind the 黑頻 animation.
        if (DemoVer == true)
        {
            PlayerPrefs.SetInt("初次載入遊戲", 1);

            PlayerPrefs.SetInt("X解析", 1366);
            PlayerPrefs.SetInt("Y解析", 768);
            PlayerPrefs.SetInt("全螢幕", 1);

            PlayerPrefs.SetFloat("背景音量", 1f);
            PlayerPrefs.SetFloat("效果音量", 1f);
            SoundAndMusicManager.背景音Volume = 1f;
            SoundAndMusicManager.效果音Volume = 1f;
            PlayerPrefs.SetFloat("滑鼠靈敏度", 1f);
            PlayerPrefs.SetFloat("搖桿靈敏度", 1f);

            Screen.SetResolution(PlayerPrefs.GetInt("X解析"), PlayerPrefs.GetInt("Y解析"), PlayerPrefs.GetInt("全螢幕") == 1 ? true : false);
            isFull = PlayerPrefs.GetInt("全螢幕") == 1 ? true : false;
            單機 = true;
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
            黑頻.SetBool("黑頻sw", false);
            NetworkManager.singleton.networkAddress = "localhost";
            NetworkManager.singleton.networkPort = 5555;
            NetworkManager.singleton.StartHost();
        }
    }

    void Update()
    {
        // If the window's fullscreen state differs from the saved mode, the saved resolution and
        // mode are applied again; this is skipped in the editor.
        if (Screen.fullScreen != isFull && Application.isEditor == false)
        {
            Screen.SetResolution(PlayerPrefs.GetInt("X解析"), PlayerPrefs.GetInt("Y解析"), PlayerPrefs.GetInt("全螢幕") == 1 ? true : false);
        }

        if (單機 == false)
        {
            // Flags raised by the button handlers are consumed here; the connection flags stay
            // pending until Time.time passes 2.
            if (OnLinechecker == true)
            {
                單人模式(); OnLinechecker = false;
            }
            if (OnLinechecker等待連線 == true && Time.time > 2) { 等待連接(); OnLinechecker等待連線 = false; }
            if (OnLinechecker確定連接 == true && Time.time > 2) { 確定(); OnLinechecker確定連接 = false; }
            
        }

        // TimeTmp counts seconds while no PixelTag object exists and is reset on each scene-0
        // load.
        if(GameObject.FindGameObjectWithTag("PixelTag") == null)
        {
            TimeTmp += Time.deltaTime;
        }
       
    }

    /// <summary>
    /// Saved fullscreen mode that Update enforces; 設定選單.SetScreen updates it.
    /// </summary>
    public static bool isFull;
    public void 單人模式()
    {

        單機 = true;
        StartCoroutine(單人模式Loading());

    }
    /// <summary>
    /// Plays the 黑頻 animation, then after 1 s starts a host on localhost:5555 that acts as both
    /// server and local client.
    /// </summary>
    IEnumerator 單人模式Loading()
    {
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        黑頻.SetBool("黑頻sw", false);
        NetworkManager.singleton.networkAddress = "localhost";
        NetworkManager.singleton.networkPort = 5555;
        yield return new WaitForSeconds(1);
        NetworkManager.singleton.StartHost();
    }

    public void 連線模式()
    {
        單機 = false;
        // 連線lach is set here and cleared by 返回1.
        連線lach = true;

    }

    public void 等待連接()
    {
        設定Port();
        StartCoroutine(連線模式Loading(true));
    }

    public void SetBool()
    {
        OnLinechecker = true;
    }

    public void SetBool等待連線()
    {
        OnLinechecker等待連線 = true;
    }

    public void SetBool確定連接()
    {
        OnLinechecker確定連接 = true;
    }

    public void 連接房間()
    {
        
        UI1.transform.root.GetComponent<MainMenuStart>().連接IPUI切換(true);
    }

    public void 網際網路()
    {

    }

    public void 確定()
    {
        設定IP();
        設定Port();
        StartCoroutine(連線模式Loading(false));
       
    }
    /// <summary>
    /// With isHost true it plays the 黑頻 animation and starts a host after 1 s. Otherwise it starts
    /// the connection animation and, after 2 s, the client. If loaded is still false 10 s later, no
    /// game scene has loaded and scene 0 is reloaded.
    /// </summary>
    IEnumerator 連線模式Loading(bool isHost = false)
    {
        if (isHost == true)
        {
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
            黑頻.SetBool("黑頻sw", false);
            yield return new WaitForSeconds(1);
        }
        if (isHost == true) NetworkManager.singleton.StartHost();
        else
        {
            UI1.transform.root.GetComponent<MainMenuStart>().ConnectStateAnim();
            yield return new WaitForSeconds(2);
            NetworkManager.singleton.StartClient();
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
            黑頻.SetBool("黑頻sw", false);
            yield return new WaitForSeconds(10);
            print("Client Load ---- " + loaded);
            if (loaded == false)
            {
                Application.LoadLevel(0);
            }
        }
    }

    public void 返回1()
    {
        連線lach = false;
    }

    public void 返回2()
    {
        UI1.transform.root.GetComponent<MainMenuStart>().連接IPUI切換(false);
    }

    public void 返回3()
    {

    }
    bool loaded;
    void 設定IP()
    {
        // The address is the displayed text of the Text child under 請輸入IP, used as typed.
        string IPtmp = UI1.transform.FindChild("連線模式/子UI_2_輸入IP/請輸入IP").FindChild("Text").GetComponent<Text>().text;
        UnityEngine.Networking.NetworkManager.singleton.networkAddress = IPtmp;
    }
    void 設定Port()
    {
        // Hosting and joining both use port 7777; single player uses 5555.
        UnityEngine.Networking.NetworkManager.singleton.networkPort = 7777;
    }

    

    public void 離開遊戲()
    {
        StartCoroutine(lateQuit());
    }

    /// <summary>
    /// Plays the 黑頻 animation for 1 s before quitting; Application.Quit has no effect in the
    /// editor.
    /// </summary>
    IEnumerator lateQuit()
    {
        yield return new WaitForSeconds(0);
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        黑頻.SetBool("黑頻sw", false);
        yield return new WaitForSeconds(1f);
        Application.Quit();
    }
}
