/*
 * Runs the title and main menu canvas. On the first key or joystick press it plays sounds and a
 * black-screen transition, moves the banner and fades the menu in. The static isPostBack remembers
 * this, so a later load of the scene skips the prompt and applies the same layout in Start. Every
 * frame it enables the connection sub-buttons only while the 連線模式 control is latched, and shows
 * 設定選單 while the 遊戲設定 button is latched. levellock switches to the in-game layout, where the
 * settings button sits under 選角介面 and toggles 右底 and 任務說明.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class MainMenuStart : MonoBehaviour
{

    public AudioClip[] UISd = new AudioClip[2];

    /// <summary>
    /// Static, so it survives scene reloads: once the title has been passed, coming back here goes
    /// straight to the faded-in menu.
    /// </summary>
    public static bool isPostBack = false;

    public Animator 黑頻UI;
    public Animator Banner;
    public Animator bk;
    public float FadeSpeed = 5;

    public GameObject 設定選單;


    MainMenuEventTriggerCtrl 遊戲設定Btn;

    public bool levellock;
    GameObject 右底; GameObject 任務說明;


    void OnLevelWasLoaded(int level)
    {
        // True only when scene index 1 loads; any other index clears it.
        levellock = level == 1 ? true : false;
    }

    void Awake()
    {
        // Picks the settings button path for each of the two layouts; only the levellock layout
        // looks up 右底 and 任務說明, and it starts with 右底 hidden.
        if (levellock == false)
        {
            遊戲設定Btn = transform.FindChild("UI1/遊戲設定").GetComponent<MainMenuEventTriggerCtrl>();
        }
        else
        {
            遊戲設定Btn = transform.FindChild("選角介面/UIGroup/遊戲設定").GetComponent<MainMenuEventTriggerCtrl>();
            右底 = transform.FindChild("右底").gameObject;
            任務說明 = transform.FindChild("選角介面/任務說明").gameObject;
            右底.SetActive(false);
        }
    }

    private void Start()
    {
        // The demo build hides this canvas; NetWorkManager_Custom.Start hosts a game directly in
        // that case.
        if (NetWorkManager_Custom.DemoVer == true && levellock == false)
        {
            GetComponent<Canvas>().enabled = false;
        }
        if (levellock == false)
        {
            // Maskimg is only assigned here, so FadeMainMenu and ConnectStateAnim depend on Start
            // having run with levellock false.
            Maskimg = transform.FindChild("UI1").GetComponent<Image>();
            Maskimg.fillAmount = 0;
            // Returning to the menu reproduces the end layout of EnterGameAnim without the
            // keypress sound or black screen.
            if (isPostBack)
            {

                var tmp = bk.GetComponent<Image>().color; tmp.a = 0.7f;
                bk.GetComponent<Image>().color = tmp;

                tmp = Banner.GetComponent<Image>().color; tmp.a = 0.3019608f;
                Banner.GetComponent<Image>().color = tmp;
                Banner.GetComponent<RectTransform>().localPosition = new Vector2(0 + 466.5f, 0 - 244.91f);
                Banner.GetComponent<RectTransform>().sizeDelta = new Vector2(328, 234);
                Banner.GetComponent<Image>().color = new Color(1, 1, 1, 0.24705882f);
                transform.FindChild("請按任意鍵開始遊戲").GetComponent<Text>().enabled = false;
                StartCoroutine(FadeMainMenu());
            }
        }
    }

    void Update()
    {
		if (levellock == false)
		{
        	if (isPostBack == false)
        	{
         	   // Time.time > 2 ignores presses in the first two seconds of play time.
         	   if (Input.anyKeyDown == true && Time.time > 2)
         	   {
         	       StartCoroutine(EnterGameAnim());
         	   }

         	   // Checks joystick 1 buttons 0 to 19 as well, so a pad can also pass the title; a press
         	   // already taken this frame (EnterGameAnim sets isPostBack) starts nothing more.
         	   for (int i = 0; i < 20; i++)
         	   {
         	       if (Input.GetKeyDown("joystick 1 button " + i.ToString()) && Time.time > 2 && isPostBack == false)
         	       {
         	           StartCoroutine(EnterGameAnim());
         	       }
         	   }
        	}

        	// These lookups and the gating run every frame, so the sub-buttons under 子UI_1 are
        	// clickable and raycastable only while 連線模式 is latched.
        	Transform 連線模式 = transform.FindChild("UI1/連線模式");
        	Transform 子UI_1 = transform.FindChild("UI1/連線模式/子UI_1") ? transform.FindChild("UI1/連線模式/子UI_1") : null;

        	Button[] ts = 子UI_1.GetComponentsInChildren<Button>();

        	foreach (Button t in ts)
        	{
        	    t.enabled = 連線模式.GetComponent<MainMenuEventTriggerCtrl>().lach;
        	    t.GetComponent<Image>().raycastTarget = 連線模式.GetComponent<MainMenuEventTriggerCtrl>().lach;
        	    t.GetComponent<MainMenuEventTriggerCtrl>().enabled = 連線模式.GetComponent<MainMenuEventTriggerCtrl>().lach;
        	}
		}
        // Acts only when the panel's state differs from the latch, so SetActive runs once per
        // toggle. In the levellock layout 右底 follows the panel and 任務說明 shows when the panel is
        // hidden.
        if (this.設定選單.activeInHierarchy != 遊戲設定Btn.lach)
        {
            this.設定選單.SetActive(遊戲設定Btn.lach);
            this.設定選單.GetComponent<設定選單>().enabled = 遊戲設定Btn.lach;
            if (levellock)
            {
                右底.SetActive(遊戲設定Btn.lach);
                任務說明.SetActive(遊戲設定Btn.lach ? false : true);
            }
        }
    }
    /// <summary>
    /// isPostBack is set first so no further press starts the sequence again. The layout changes
    /// 0.8 s into the 1.5 s 黑頻 transition started just before.
    /// </summary>
    IEnumerator EnterGameAnim()
    {
        isPostBack = true;
        PlaySd(UISd[1]);
        transform.FindChild("請按任意鍵開始遊戲").GetComponent<Text>().enabled = false;
        StartCoroutine(黑頻(1.5f));
        yield return new WaitForSeconds(0.8f);

       
        var tmp = bk.GetComponent<Image>().color; tmp.a = 0.7f;
        bk.GetComponent<Image>().color = tmp;

        tmp = Banner.GetComponent<Image>().color; tmp.a = 0.3019608f;
        Banner.GetComponent<Image>().color = tmp;
        Banner.GetComponent<RectTransform>().localPosition = new Vector2(0 + 466.5f, 0 - 244.91f);
        Banner.GetComponent<RectTransform>().sizeDelta = new Vector2(328, 234);
        Banner.GetComponent<Image>().color = new Color(1, 1, 1, 0.24705882f);
        transform.FindChild("請按任意鍵開始遊戲").GetComponent<Text>().enabled = false;
        StartCoroutine(FadeMainMenu());
    }

    /// <summary>
    /// Limits the UISd[2] sound to one play per instance of this component, however often
    /// FadeMainMenu runs.
    /// </summary>
    bool isSdPlayOneShot;
    Image Maskimg;

    IEnumerator FadeMainMenu()
    {
        if (isSdPlayOneShot == false)
        {
            isSdPlayOneShot = true;
            PlaySd(UISd[2]);
        }

        // Enabling the Animator on UI1 plays the menu reveal, and 0.8 s later the 透明遮罩 image is
        // hidden.
        Maskimg.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.8f);
        Maskimg.transform.FindChild("透明遮罩").GetComponent<Image>().enabled = false;
    }

    public GameObject 子UI_1;
    public GameObject 子UI_2;

    /// <summary>
    /// isClick true shows 子UI_2 and hides 子UI_1; false does the reverse.
    /// </summary>
    public void 連接IPUI切換(bool isClick)
    {
        子UI_1.SetActive(isClick ? false : true);
        子UI_2.SetActive(isClick ? true : false);
    }

    public Animator ConnectState;
    bool End轉轉 = false;
    /// <summary>
    /// Shows 透明遮罩 again and starts the ConnectState Animator; NetWorkManager_Custom calls it before
    /// connecting as a client.
    /// </summary>
    public void ConnectStateAnim()
    {
        Maskimg.transform.FindChild("透明遮罩").GetComponent<Image>().enabled = true;
        ConnectState.enabled = true;

    }

    Vector3 ConnectStateRot = Vector3.zero;
    /// <summary>
    /// Finds the object named SoundPlayer on each call and plays the clip as a one-shot, so
    /// overlapping sounds don't cut each other off.
    /// </summary>
    public static void PlaySd(AudioClip aud)
    {
        GameObject.Find("SoundPlayer").GetComponent<AudioSource>().PlayOneShot(aud);
    }

    /// <summary>
    /// Turns the image and Animator on with 黑頻sw false, waits sec, sets it true, then after about
    /// 0.67 s more turns both off.
    /// </summary>
    IEnumerator 黑頻(float sec)
    {
        黑頻UI.GetComponent<Image>().enabled = true;
        黑頻UI.enabled = true;
        黑頻UI.SetBool("黑頻sw", false);
        yield return new WaitForSeconds(sec);
        黑頻UI.SetBool("黑頻sw", true);
        yield return new WaitForSeconds(0.6666667f);
        黑頻UI.enabled = false;
        黑頻UI.GetComponent<Image>().enabled = false;
    }
}
