/*
 * Runs the networked character-select lobby and the hand-off into the match. Start finds the local
 * player's UI_SyncMessage; FixedUpdate then sends that player's READY or PREPARE state from the
 * button latches, marks a dropped guest, and once both sides read READY, or only the host in
 * single-player, starts 確定. 確定 fades in 黑頻, switches on music, rhythm system, map and in-game UI
 * and hides the lobby. check then keeps enabling player objects until two PlayerTarget objects
 * exist or play is single-player, and shuts the lobby down. 確定Demo and checkDemo do the same
 * without the waits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityStandardAssets.ImageEffects;

public class 選擇角色 : MonoBehaviour
{

    private bool isdone;
    public GameObject BGMPlayer,節奏系統,Map,遊戲中UI;
    public GameObject 遊戲說明UI;
    public SmoothFolow 投射人物Cam;
    public GUIText FollowTag;
    public MainMenuEventTriggerCtrl 選擇角色lach, 準備完成lach,離開遊戲lach;
    private Image 透明遮罩;
    public Sprite FinishSprite;
    public UI_SyncMessage UISent;
    bool OneSet;

    void Awake()
    {
        選擇角色lach = transform.FindChild("UIGroup/選擇角色").GetComponent<MainMenuEventTriggerCtrl>();
        準備完成lach = transform.FindChild("UIGroup/準備完成").GetComponent<MainMenuEventTriggerCtrl>();
        離開遊戲lach = transform.FindChild("UIGroup/離開遊戲").GetComponent<MainMenuEventTriggerCtrl>();
        // The select-character button starts latched.
        選擇角色lach.lach = true;
        透明遮罩 = transform.FindChild("UIGroup/透明遮罩").GetComponent<Image>();
        透明遮罩.enabled = false;
        if (NetWorkManager_Custom.單機)
        {
            // Single-player has no other side to show, so both sync panels are hidden.
            transform.FindChild("Sync_GuestPlayerMessage").gameObject.SetActive(false);
            transform.FindChild("Sync_HostPlayerMessage").gameObject.SetActive(false);
 
        }
    }

    public void 遊戲說明UIClose()
    {
        遊戲說明UI.SetActive(false);
    }

    /// <summary>
    /// Waits 0.1 s so networked player objects can spawn first. Only the local player's animator is
    /// tagged "PlayerAnimator"; until one is found the whole scan restarts in one new coroutine, and
    /// the demo start waits for it.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject[] 玩家群 = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject gb in 玩家群)
        {
            遊戲初始化 遊戲初始化scr = gb.GetComponent<遊戲初始化>();
            if (遊戲初始化scr.主角anim.gameObject.tag == "PlayerAnimator")
            {
                UISent = gb.GetComponent<UI_SyncMessage>();
                // Renames the local sync object to its network id, a heart sign and this machine's
                // IP address.
                UISent.gameObject.name = UISent.GetComponent<NetworkIdentity>().netId.ToString() + "♥" + Network.player.ipAddress;
            }

        }
        if (UISent == null)
        {
            StartCoroutine(Start());
            yield break;
        }

        if (NetWorkManager_Custom.DemoVer)
        {
            確定Demo();
        }
    }


    Color c;

    void FixedUpdate()
    {
        if (UISent != null && UISent.選角介面 != null)
        {
            // While the lobby is open, FollowTag's lineSpacing is copied into the preview camera's
            // distance every physics step, so any change to that value moves the camera.
            if (GameObject.Find("人物群組") == true&&!isdone)
            {
                投射人物Cam.distance = FollowTag.lineSpacing;
                
            }
            // Once the match is under way (isdone) the lobby's children are off and nothing is sent.
            if (準備完成lach.lach && UISent != null && !isdone)
            {
                UISent.UpdateState(UISent.isServer, "READY");
                UISent.Sync_SumState.GetComponentInChildren<Text>().text = "作戰準備完成";
            }

            else if (!準備完成lach.lach&&!離開遊戲lach.lach&&!isdone)
            {
                // Reached only when neither ready nor leave is latched; with leave latched alone,
                // no state is sent.
                UISent.UpdateState(UISent.isServer, "PREPARE");
                UISent.Sync_SumState.GetComponentInChildren<Text>().text = "作戰準備中.......";
            }


            // Both sides have reported a state but fewer than two Player objects remain, so the
            // guest is marked as gone; clearing its state stops this from firing again.
            if (UISent.Sync_Host_R_IPState.text.Length > 0 && UISent.Sync_Guest_R_IPState.text.Length > 0&&GameObject.FindGameObjectsWithTag("Player").Length<2)
            {
                UISent.Sync_Guest_R_IPState.text = string.Empty;
                UISent.Sync_Guest_L_IPState.text = "已斷線";
            }


            // This condition stays true on later steps, so OneSet makes the start below run only
            // once.
            if ((UISent.Sync_Host_R_IPState.text == "READY" && UISent.Sync_Guest_R_IPState.text == "READY") || (NetWorkManager_Custom.單機 && UISent.Sync_Host_R_IPState.text == "READY"))
            {
                if (!OneSet)
                {
                    OneSet = true;
                    transform.FindChild("Sync_HostPlayerMessage/R_IPAddress").gameObject.SetActive(false);
                    transform.FindChild("Sync_GuestPlayerMessage/R_IPAddress").gameObject.SetActive(false);
                    transform.FindChild("RightMessage/ButtomPic").GetComponent<Image>().sprite = FinishSprite;                
                    MainMenuStart.PlaySd(transform.root.GetComponent<MainMenuStart>().UISd[4]);//確定Sd
                    StartCoroutine(確定());
                }
            }

        }

  



    }

    public void 選擇角色F()
    {
       // Mode is set, and the blur run, only when it changes, so repeated clicks on the active tab
       // do nothing.
       if(FollowTag.GetComponent<Animator>().GetInteger("Mode")!=0)
        {
       FollowTag.GetComponent<Animator>().SetInteger("Mode", 0);
       StartCoroutine(fadeCamera模糊());
        }
      
    }

    public void 選擇武器F()
    {
        if (FollowTag.GetComponent<Animator>().GetInteger("Mode") != 1)
        {
            FollowTag.GetComponent<Animator>().SetInteger("Mode", 1);
            StartCoroutine(fadeCamera模糊());
        }
    }


    IEnumerator fadeCamera模糊()
    {
        投射人物Cam.GetComponent<CameraMotionBlur>().enabled = true;
        透明遮罩.enabled = true;

        // The blur stays on for 1.3333334 s and the mask for 0.16666667 s longer, 1.5 s in all.
        yield return new WaitForSeconds(1.3333334f);
        投射人物Cam.GetComponent<CameraMotionBlur>().enabled = false;//To Disable blur effect
        yield return new WaitForSeconds(0.16666667f);
        透明遮罩.enabled = false;

    }



    public IEnumerator 確定()
    {
        
        Animator 黑頻 = transform.root.GetComponent<開始選單Script>().黑頻;
        透明遮罩.enabled = true;

        yield return new WaitForSeconds(0.8f);
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        黑頻.SetBool("黑頻sw", false);
        yield return new WaitForSeconds(1f);
        // isdone is set only after 1.8 s of waits; from then on FixedUpdate no longer moves the
        // preview camera or sends READY/PREPARE.
        isdone = true;

     

        BGMPlayer.SetActive(true);
        // The SoundPlayer's AudioListener is turned off before check switches on the player
        // camera.
        GameObject.Find("SoundPlayer").GetComponent<AudioListener>().enabled = false;
        節奏系統.SetActive(true);
        Map.SetActive(true);
        遊戲中UI.SetActive(true);

        // Every child of this object, the lobby UI included, is deactivated.
        for(int i=0;i<transform.childCount;i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        StartCoroutine(check());
    }

   IEnumerator check()
    {
        Animator 黑頻 = transform.root.GetComponent<開始選單Script>().黑頻;

        yield return new WaitForSeconds(0.1f);
        GameObject[] gb = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < gb.Length; i++)
        {
            // Every player's Charmov is activated, but only the local player's camera, the one
            // whose animator carries the PlayerAnimator tag.
            gb[i].GetComponent<遊戲初始化>().Charmov.gameObject.SetActive(true);
            if(gb[i].GetComponent<遊戲初始化>().主角anim.gameObject.tag=="PlayerAnimator")
            {
                gb[i].GetComponent<遊戲初始化>().主角Cam.SetActive(true);
            }
           

        }

        // In multiplayer this retries in a new coroutine every 0.1 s until two PlayerTarget
        // objects exist, activating the same objects again on each pass.
        if ((GameObject.FindGameObjectsWithTag("PlayerTarget").Length < 2)&& !NetWorkManager_Custom.單機) StartCoroutine(check());
        else
        {
            透明遮罩.enabled = false;
            黑頻.SetBool("黑頻sw", true);
            yield return new WaitForSeconds(0.6666666666666667f);
            黑頻.enabled = false;
            黑頻.GetComponent<Image>().enabled = false;
            // Disabling this component ends FixedUpdate, so no lobby state is sent once the match
            // starts.
            GetComponent<選擇角色>().enabled = false;
            投射人物Cam.GetComponent<Camera>().enabled = false;
            GetComponent<CursorCtrl>().enabled = false;
            // Index 1 needs at least two textures in the Resources folder 鼠標; which one it is
            // depends on LoadAll's order.
            Texture2D[] cursorTexture = Resources.LoadAll<Texture2D>("鼠標");
            Cursor.SetCursor(cursorTexture[1], Vector2.zero, CursorMode.Auto);
        }

    }





    /// <summary>
    /// Same steps as 確定 and check but with no waits, so 黑頻 is switched on and off within this call
    /// unless multiplayer falls back to check.
    /// </summary>
    public void 確定Demo()
    {

        Animator 黑頻 = transform.root.GetComponent<開始選單Script>().黑頻;
        透明遮罩.enabled = true;
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        黑頻.SetBool("黑頻sw", false);
        isdone = true;
        BGMPlayer.SetActive(true);
        GameObject.Find("SoundPlayer").GetComponent<AudioListener>().enabled = false;
        節奏系統.SetActive(true);
        Map.SetActive(true);
        遊戲中UI.SetActive(true);

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        checkDemo();
    }

    void checkDemo()
    {
        Animator 黑頻 = transform.root.GetComponent<開始選單Script>().黑頻;

        GameObject[] gb = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < gb.Length; i++)
        {
            gb[i].GetComponent<遊戲初始化>().Charmov.gameObject.SetActive(true);
            if (gb[i].GetComponent<遊戲初始化>().主角anim.gameObject.tag == "PlayerAnimator")
            {
                gb[i].GetComponent<遊戲初始化>().主角Cam.SetActive(true);
            }


        }

        // With fewer than two targets in multiplayer, it hands over to the delayed check
        // coroutine.
        if ((GameObject.FindGameObjectsWithTag("PlayerTarget").Length < 2) && !NetWorkManager_Custom.單機) StartCoroutine(check());
        else
        {
            透明遮罩.enabled = false;
            黑頻.SetBool("黑頻sw", true);
            黑頻.enabled = false;
            黑頻.GetComponent<Image>().enabled = false;
            GetComponent<選擇角色>().enabled = false;
            投射人物Cam.GetComponent<Camera>().enabled = false;
            GetComponent<CursorCtrl>().enabled = false;
            Texture2D[] cursorTexture = Resources.LoadAll<Texture2D>("鼠標");
            Cursor.SetCursor(cursorTexture[1], Vector2.zero, CursorMode.Auto);
        }
    }


}
