/*
 * Moves a player to the target point on reaching this trigger, optionally only once an area's
 * monster count hits zero and, online, only once both players have arrived. Enter and Stay share
 * one gate, and the move coroutine fades 黑頻 in, sets the skybox, teleports the character, resets
 * its camera and fades out. The static isMoving and TwoPlAccess flags and the static 遊戲初始化.enterct
 * count tie all instances together, and isMved lets each instance move once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 用这个类来控制场景的切换
/// </summary>
public class MoveTrigger : MonoBehaviour
{
   /// <summary>
   /// Destination point; its parent's name also picks which skybox settings the move applies.
   /// </summary>
   [SerializeField] private Transform target;
    /// <summary>
    /// When true, MonSterTag must equal one of the four area strings checked below, or this trigger
    /// never moves the player.
    /// </summary>
    public bool limitMonSterTag;
    public string MonSterTag=string.Empty;
    private bool isMved;
    private bool lockMesage;
    /// <summary>
    /// True once this visit added +1 through PlayMessageEnterCount, so OnTriggerExit knows whether
    /// to take it back.
    /// </summary>
    private bool lockAccessMesage;


    /// <summary>
    /// Shared by all instances; true from the start of a move until its fade has finished.
    /// </summary>
    public static bool isMoving=false;
    private bool TwoPlAccessShot;
    /// <summary>
    /// Shared by all instances: while true, Gogo on any trigger moves at once without the wait
    /// message.
    /// </summary>
    public static bool TwoPlAccess;


    /// <summary>
    /// 場景觸發點
    /// </summary>
    /// <param name="co"></param>
    void OnTriggerEnter(Collider co)
    {
        // A player is a PlayerTarget collider whose first child's first child is tagged
        // PlayerAnimator; isMved stops every check once this instance has started its move.
        if (co.tag == "PlayerTarget" && !isMved
            && co.transform.GetChild(0).transform.GetChild(0).tag == "PlayerAnimator")
        {
            if (!limitMonSterTag)
                StartCoroutine(MoveToTargetAndSetAbout(co.transform, target, co.GetComponentInParent<遊戲初始化>()));
            else
            {
                // Each area string reads its own count: at zero the player goes through Gogo,
                // otherwise the message shows once, e.g. MonSterCount_2_Count at 3 shows it and
                // the player stays.
                if (MonSterTag == "MonSterCount_1_開始地區")
                {
                    if(GameStartSetting.MonSterCount_1_Count == 0)
                    {
                        Gogo(co);
                    } 
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
                if (MonSterTag == "MonSterCount_2_懸崖地區")
                {
                    if (GameStartSetting.MonSterCount_2_Count == 0)
                    {
                        Gogo(co);
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
                if ( MonSterTag == "MonSterCount_3_停車廠區域")
                {
                    if(GameStartSetting.MonSterCount_3_Count == 0)
                    {
                        Gogo(co);
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
                if(MonSterTag == "MonSterCount_4_廣場區域")
                {
                    if (GameStartSetting.MonSterCount_4_Count == 0)
                    {
                        Gogo(co);                        
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
            }
            
        }
    }


    /// <summary>
    /// Repeats the Enter logic every physics step, so a player already inside when the count drops
    /// to zero, or when enterct changes, is moved without leaving and re-entering.
    /// </summary>
    void OnTriggerStay(Collider co)
    {
        if (co.tag == "PlayerTarget" && !isMved
            && co.transform.GetChild(0).transform.GetChild(0).tag == "PlayerAnimator")
        {
            if (!limitMonSterTag)
                StartCoroutine(MoveToTargetAndSetAbout(co.transform, target, co.GetComponentInParent<遊戲初始化>()));
            else
            {
                if (MonSterTag == "MonSterCount_1_開始地區")
                {
                    if (GameStartSetting.MonSterCount_1_Count == 0)
                    {
                        Gogo(co);
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");

                    }
                }
                if (MonSterTag == "MonSterCount_2_懸崖地區")
                {
                    if (GameStartSetting.MonSterCount_2_Count == 0)
                    {
                        Gogo(co);
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
                if ( MonSterTag == "MonSterCount_3_停車廠區域")
                {
                    if(GameStartSetting.MonSterCount_3_Count == 0)
                    {
                        Gogo(co);
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }

                if(MonSterTag == "MonSterCount_4_廣場區域")
                {
                    if (GameStartSetting.MonSterCount_4_Count == 0)
                    {
                        Gogo(co);                        
                    }
                    else if (!lockMesage)
                    {
                        lockMesage = true;
                        co.GetComponentInParent<遊戲初始化>().PlayMessage("似乎還有怪物沒有被清除.....");
                    }
                }
            }
        }
    }


    void OnTriggerExit(Collider co)
    {
        if (co.tag == "PlayerTarget" && !isMved
         && co.transform.GetChild(0).transform.GetChild(0).tag == "PlayerAnimator")
        {
            lockMesage = false;
            // Undoes the +1 made in Gogo when the player leaves before the move, so the other
            // player's wait count stays correct; a visit that made no +1 takes nothing back.
            if (!NetWorkManager_Custom.單機 && lockAccessMesage && 遊戲初始化.enterct>0)
                co.GetComponentInParent<遊戲初始化>().PlayMessageEnterCount(-1);
            // Cleared so the next visit can add its +1 again.
            lockAccessMesage = false;
        }
    }


    private Animator 黑頻;
    void Awake()
    {

        // Found by path; stays null if GameUI/黑頻UI is absent.
        if (GameObject.Find("GameUI/黑頻UI"))
            黑頻 = GameObject.Find("GameUI/黑頻UI").GetComponent<Animator>();

        GameObject Lighting = GameObject.Find("場景/Lighting");
        GetComponentInChildren<Renderer>().enabled = false;
        // Sets the shared skybox material to the same exposure and colour the move uses for any
        // target not under MoveTrigger1.
        Material skybox = RenderSettings.skybox;

        skybox.SetFloat("_Exposure",  0.94f );
        skybox.color = new Color(0.51372550f, 0.40392157f, 0.31764707f);
    }
        Animator anim;

    /// <summary>
    /// Waits 0.4 s for an object tagged PlayerAnimator; if none exists yet it starts a fresh Start,
    /// which waits another 0.4 s, repeating until one is found.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.4f);
        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
        {
            anim = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();

        }
        else
        {
            StartCoroutine(Start());
        }
    }




    // Update is called once per frame
    void Update()
    {
        if (anim == null)
            return;
    }

    IEnumerator MoveToTargetAndSetAbout(Transform CharActer, Transform destination, 遊戲初始化 scc)
    {
        string names = string.Empty;
        // StartCoroutine runs this up to its first yield at once, so isMved is already true when
        // the caller returns and later Stay calls fail the check instead of starting a second
        // move.
        isMved = true;
        isMoving = true;
        if (任務顯示And按鈕.sc.nowMissionCount > 0)
        {
            names = 任務顯示And按鈕.sc.nowMissionName[1];
            任務顯示And按鈕.sc.增加任務數量(names);
        }


        CharActer.GetComponent<CharMove>().主角_Anim.SetFloat("速度", 0);
        CharActer.GetComponent<CharMove>().主角Cam.GetComponent<UnityStandardAssets.ImageEffects.GlobalFog>().enabled=false;

        // Shows 黑頻 with 黑頻sw false, then waits one second so the skybox change and teleport happen
        // after its animation has run.
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        黑頻.SetBool("黑頻sw",false);

        yield return new WaitForSeconds(1f);


        // Targets under an object named MoveTrigger1 get exposure 0.5 and their own colour, all
        // others get the Awake values; a skybox without a _Rotation property is left alone.
        if ((destination.parent).name == "MoveTrigger1")
        {

            Material skybox = RenderSettings.skybox;
            if (skybox.HasProperty("_Rotation"))
            {
                skybox.SetFloat("_Exposure", 0.5f);
                skybox.color = new Color(0.51372550f, 0.36078430f, 0.31764707f);

            }
        }
        else
        {

            Material skybox = RenderSettings.skybox;
            if (skybox.HasProperty("_Rotation"))
            {
                skybox.SetFloat("_Exposure", 0.94f);
                skybox.color = new Color(0.51372550f, 0.40392157f, 0.31764707f);
            }
        }



        // Teleports the character and turns its model's parent to the destination's forward axis,
        // stored in dirTmpLachFwd.
        CharActer.position = destination.position;
        CharActer.GetComponent<CharMove>().dirTmpLachFwd = destination.forward;
        CharActer.GetComponent<CharMove>().主角_Anim.transform.parent.transform.forward = CharActer.GetComponent<CharMove>().dirTmpLachFwd;

        // Resets the camera to its original field of view and height with a follow distance of 5,
        // and gives the tracking target the model's rotation so the view starts behind it.
        CharActer.GetComponent<CharMove>().FieloViewTemp = CharActer.GetComponent<CharMove>().OrgCamerafiledofView;
        CharActer.GetComponent<CharMove>().主角Cam.GetComponent<SmoothFolow>().height = CharActer.GetComponent<CharMove>().OrgCameraHeight;
        CharActer.GetComponent<CharMove>().smoothDis = 5;
        CharActer.GetComponent<CharMove>().主角Cam.GetComponent<SmoothFolow>().distance = 5;
        CharActer.GetComponent<CharMove>().攝影機追蹤Targect.transform.eulerAngles
            = CharActer.GetComponent<CharMove>().主角_Anim.transform.parent.transform.eulerAngles;


        yield return new WaitForSeconds(1.0f);

        // After a further second 黑頻sw turns true; about 0.667 s later (2/3f) its animator and
        // image are switched off.
        黑頻.SetBool("黑頻sw", true);

        yield return new WaitForSeconds(2 / 3f);
        黑頻.enabled = false;
        黑頻.GetComponent<Image>().enabled = false;


        isMoving = false;

        scc.GetComponentInParent<遊戲初始化>().PlayMessageEnterCount(-3);

    }




    /// <summary>
    /// Single-player moves at once. Online, an arrival seeing enterct at 1 or less adds +1 once per
    /// visit and shows the wait message; a call seeing enterct above 1, e.g. 2, sets TwoPlAccess,
    /// and that same call then starts the move once through TwoPlAccessShot.
    /// </summary>
    private void Gogo(Collider co)
    {
        if (NetWorkManager_Custom.單機)
            StartCoroutine(MoveToTargetAndSetAbout(co.transform, target, co.GetComponentInParent<遊戲初始化>()));
        else if (!TwoPlAccess)
        {
            if (遊戲初始化.enterct <= 1 && !lockAccessMesage)
            {
                lockAccessMesage = true;
                co.GetComponentInParent<遊戲初始化>().PlayMessageEnterCount(1);
                co.GetComponentInParent<遊戲初始化>().PlayMessage("請等待另一位玩家進入.....");
            }
            if (遊戲初始化.enterct > 1)
                TwoPlAccess = true;
        }
        if (TwoPlAccess && !TwoPlAccessShot)
        {
            TwoPlAccessShot = true;
            StartCoroutine(MoveToTargetAndSetAbout(co.transform, target, co.GetComponentInParent<遊戲初始化>()));

        }
    }
}
