/*
 * Moves a player character with a CharacterController and drives its follow camera. Each Update
 * reads keyboard and joystick input, and the Animator parameters decide whether that input may
 * move, jump, roll or steer. Input is turned into a camera-relative velocity in dir, gravity and
 * jump impulses are added, and ctrl.Move applies the result. The camera runs in one of two modes:
 * manual control of distance, pitch and the yaw of a tracking target in Update, or auto-follow
 * toward autoFollowTmp in LateUpdate. Public coroutines for knockback, dashes and an FOV pulse
 * write dir and FieloViewTemp, which the next Update uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class CharMove : MonoBehaviour {
    #region 靜態變數
    /// <summary>
    /// Set in Awake to whichever instance ran Awake last, so other scripts reach the player through
    /// CharMove.sc.
    /// </summary>
    public static CharMove sc;
    public bool Moving;
    #endregion

    //自動跟隨控制
    #region  鏡頭相關公開變數
    [System.Serializable]
    public struct 自動跟隨系統
    {
        /// <summary>
        /// While true, AutoCamFollowMode returns at once and leaves the camera target where it is.
        /// </summary>
        public bool FollowTransfromPause;
        /// <summary>
        /// Flipped by W or the trigger in Update; LateUpdate uses it with autoFollowTmp to decide
        /// AutoFollowMode.
        /// </summary>
        public bool AutoClick;
        /// <summary>
        /// Recomputed each LateUpdate, and while it is true Update skips CamCtrl, so the two camera
        /// modes never run in the same frame.
        /// </summary>
        public bool AutoFollowMode;
        /// <summary>
        /// Found by child name in Awake. Its FollowTransform is turned on in manual mode and off in
        /// auto mode, where AutoCamFollowMode moves it instead.
        /// </summary>
        public Transform 攝影機Target;
        public a_2DUItoCameraPosAndSizeMacher AutoFollowCamModeUIForMonSter;
        /// <summary>
        /// Transform the auto camera turns toward; CamCtrl clears it when AutoClick is off.
        /// </summary>
        public Transform autoFollowTmp;
        /// <summary>
        /// FollowDis and FollowHeig are derived anew each auto-follow frame from the distance to
        /// autoFollowTmp.
        /// </summary>
        public float FollowDis;
        public float FollowHeig;
    }

    public Camera 主角Cam;
    /// <summary>
    /// The yaw of this object defines "forward" for movement input and for roll direction.
    /// </summary>
    public GameObject 攝影機追蹤Targect;
    #endregion
    #region 角色Animator.移動速度相關相關  
    public Animator 主角_Anim;
    /// <summary>
    /// Velocity in units per second, multiplied by deltaTime in ctrl.Move. x and z come from input
    /// or knockback coroutines, and y builds up gravity and jump impulses.
    /// </summary>
    public Vector3 dir = Vector3.zero;
    /// <summary>
    /// Overwritten with 7 or 4.5 by WorkSdPlayer while moving; 3 only holds until the first move.
    /// </summary>
    public float Speed = 3.0f;

    /// <summary>
    /// Multiplier on horizontal speed: 吃毒減速 sets it to 0.4 and IV離開毒 sets it back to 1.
    /// </summary>
    public float speedDownRate = 1;
    public float JumpHeight = 8f;
    public Vector3 DirFix = Vector3.zero;
    /// <summary>
    /// Last facing direction. Each free grounded frame the character's parent is slerped toward it,
    /// so turning continues after input stops.
    /// </summary>
    public Vector3 dirTmpLachFwd = Vector3.zero;
    #endregion
    #region 角色視角相關
    public SmoothFolow smoothfw;
    /// <summary>
    /// Target field of view that CamCtrl eases toward. 鏡頭伸縮 raises it briefly, and the reset button
    /// puts back the value recorded in Start.
    /// </summary>
    public float FieloViewTemp = 60;
    #endregion

    public AudioClip 待機sound;

    #region 跳躍翻滾相關
    private bool 翻滾一次;
    /// <summary>
    /// Gravity subtracted from dir.y every frame. It is 50 normally, 0 during the jump-attack pause
    /// and 25 after it.
    /// </summary>
    public float 重力 = 50f;
    #endregion


    /// <summary>
    /// Desired camera distance, changed by scroll wheel and stick and kept within 2..6.
    /// </summary>
    public float smoothDis = 5;
    /// <summary>
    /// Used as rate × deltaTime in a slerp: at 15 and 60 fps each frame covers about a quarter of
    /// the remaining turn.
    /// </summary>
    public float 旋轉LerpRate = 15;
    /// <summary>
    /// Recorded in Start so the Tab/trigger reset can restore the starting view.
    /// </summary>
    public float OrgCamerafiledofView;
    public float OrgCameraHeight;

    #region 判別用小凡
    /// <summary>
    /// Latch so the camera reset runs once per press. It clears only after the stick yaw, trigger
    /// and Tab are all idle.
    /// </summary>
    private bool isOnePressTrigger;
    /// <summary>
    /// True from Start until OnDisable. While true, mouse motion drives pitch and yaw.
    /// </summary>
    public bool CameraMouseMoveLocker;
    /// <summary>
    /// Latch so one trigger pull toggles AutoClick only once. It clears when the Joy Trigger axis
    /// reads exactly 0.
    /// </summary>
    private bool isOneRightTrigger;
    private Vector3 CombofwdTmpValue = Vector3.zero;
    private bool CombofwdTmp;
    #endregion
    #region  結構變數
    public 自動跟隨系統 鏡頭自動跟隨相關;
    #endregion

    #region  Sound
    public AudioClip 走路;
    public AudioClip 跑步;
    /// <summary>
    /// True while a 走路Sound coroutine waits, which blocks a second sound.
    /// </summary>
    private bool 栓鎖開關;
    /// <summary>
    /// Set to true synchronously inside 跑步Sound, because StartCoroutine runs the body up to its
    /// first yield at once. WorkSdPlayer therefore never starts a second running-sound coroutine
    /// while one is active.
    /// </summary>
    public bool 栓鎖開關2;
    #endregion


    /// <summary>
    /// Filled lazily by 跑步Sound from the child named 產生跑步Eff.
    /// </summary>
    private 產生跑步eff 產生跑步;
    #region 跳躍相關參數

    /// <summary>
    /// Jumps since the character last touched ground: 0 on the ground and at most 2. 跳攻結束 forces it
    /// to 2 so no further jump is allowed.
    /// </summary>
    private int 跳躍次數;
    private bool 跳設定一次;
    private float JumpCount;
    #endregion
    #region 順衝相關參數
    private float 順衝count = 1;
    private bool 順衝SW;
    private bool 順衝一次;
    #endregion


    /// <summary>
    /// Registers the shared instance and finds the camera target under the root by name. Start,
    /// CamCtrl and AutoCamFollowMode all dereference it, so that child must exist.
    /// </summary>
    void Awake()
    {
        sc = this;
        鏡頭自動跟隨相關.攝影機Target = transform.root.FindChild("攝影機追蹤_target");

    }

    /// <summary>
    /// Locks the cursor, records the original FOV and SmoothFolow height, and finds the auto-follow
    /// UI by path. It needs 主角Cam and 攝影機追蹤Targect assigned.
    /// </summary>
    void Start()
    {
        CameraMouseMoveLocker = true;
        Cursor.lockState = CursorLockMode.Locked;

        OrgCamerafiledofView = 主角Cam.fieldOfView;
        OrgCameraHeight = 主角Cam.GetComponent<SmoothFolow>().height;
        // Copies the character's facing, then keeps only the yaw, so pitch and roll of the
        // tracking target start at 0.
        攝影機追蹤Targect.transform.forward = transform.forward;
        攝影機追蹤Targect.transform.eulerAngles = new Vector3(0, 攝影機追蹤Targect.transform.eulerAngles.y, 0);
        鏡頭自動跟隨相關.AutoFollowCamModeUIForMonSter = GameObject.Find("GameUI/AutoFollowCamModeUIForMonSter").GetComponent<a_2DUItoCameraPosAndSizeMacher>();


    }

    /// <summary>
    /// With the locker false, the cursor becomes visible and unlocked.
    /// </summary>
    void OnDisable()
    {
        CameraMouseMoveLocker = false;
        Cursor.visible = !CameraMouseMoveLocker;
        Cursor.lockState = CameraMouseMoveLocker ? CursorLockMode.Locked : CursorLockMode.None;
    }

    void Update()
    {
        CharacterController ctrl = GetComponent<CharacterController>();
        // While any of these flags is set, only gravity acts: horizontal velocity is zeroed, dir.y
        // keeps decreasing, and input and camera control are skipped for the frame.
        if (MoveTrigger.isMoving || 惡鯊登場設定.登場ing || 遊戲初始化.Pusing)
        {
            dir.x = 0;
            dir.z = 0;
            dir.y -= 重力 * Time.deltaTime;
            ctrl.Move(dir * Time.deltaTime);

            鏡頭腳本控制.模糊 = false;
            return;
        }
        // Blur is on during combo states above 2 or while 翻滾ing is set.
        鏡頭腳本控制.模糊 = 主角_Anim.GetFloat("comboState") >2 || 主角_Anim.GetBool("翻滾ing") ? true : false;


        // WorkSdPlayer runs first so Action uses this frame's Speed.
        WorkSdPlayer();
        Action(ctrl);

        // A W press or a trigger pulled below -0.5 flips AutoClick once; with the keyboard the
        // trigger axis stays 0, so the latch clears on the next frame.
        if ((Input.GetKeyDown(KeyCode.W) || Input.GetAxis("Joy Trigger") < -0.5f) && !isOneRightTrigger)
        {
            isOneRightTrigger = true;
            鏡頭自動跟隨相關.AutoClick = !鏡頭自動跟隨相關.AutoClick;
            // Mirrors the toggle into the UI animator's "SW" bool.
            GameObject.Find("UISkillSetup").GetComponent<UISkillSetup>().AutoFwCamAbout.SetBool("SW", 鏡頭自動跟隨相關.AutoClick);

        }
        else if (Input.GetAxis("Joy Trigger") == 0)
        {
            isOneRightTrigger = false;

        }

        // AutoFollowMode here is the value left by the previous LateUpdate.
        if (!鏡頭自動跟隨相關.AutoFollowMode)
        {
            CamCtrl();
        }

    }


    /// <summary>
    /// Runs after every Update, so the auto camera reacts to where the character moved this frame.
    /// </summary>
    void LateUpdate()
    {
        鏡頭自動跟隨相關.AutoFollowMode = 鏡頭自動跟隨相關.AutoClick && 鏡頭自動跟隨相關.autoFollowTmp != null;

        if (鏡頭自動跟隨相關.AutoFollowMode)
        {
            AutoCamFollowMode();
        }
    }

    /// <summary>
    /// Chooses run speed and starts footstep sounds. Both branches need move input beyond 0.5 and
    /// the same blocking states cleared; they differ only in 拔刀. A stick between 0.2 and 0.5 moves
    /// the character in Action but leaves Speed at its previous value.
    /// </summary>
    private void WorkSdPlayer()
    {

        if ((Input.GetButton("Horizontal") || Input.GetButton("Vertical") || Mathf.Abs(Input.GetAxis("Left Joy Hor")) > 0.5f || Mathf.Abs(Input.GetAxis("Left Joy Ver")) > 0.5f) && !主角_Anim.GetBool("拔刀") && !主角_Animator.拔收刀延遲開關 && !主角_Anim.GetBool("翻滾") && 主角_Anim.GetFloat("comboState") == 0 && !主角_Anim.GetBool("翻滾") && !主角_Anim.GetBool("防禦") && !主角_Anim.GetBool("防禦被打") && !主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("轉轉") && !主角_Anim.GetBool("Skill2集氣ing") && !主角_Anim.GetBool("在拔收刀"))
        {
            // Speed is 7 with 拔刀 off and 4.5 with it on. Footsteps start only on the ground (跳躍次數
            // 0), out of water, and when none are running.
            Speed = 7f;
            if (!栓鎖開關2 && 跳躍次數 == 0 && !Add水濺起.inWater)
            {
                StartCoroutine(跑步Sound(跑步, 0.7f));
            }
        }
        else if ((Input.GetButton("Horizontal") || Input.GetButton("Vertical") || Mathf.Abs(Input.GetAxis("Left Joy Hor")) > 0.5f || Mathf.Abs(Input.GetAxis("Left Joy Ver")) > 0.5f) && 主角_Anim.GetBool("拔刀") && !主角_Animator.拔收刀延遲開關 && !主角_Anim.GetBool("翻滾") && 主角_Anim.GetFloat("comboState") == 0 && !主角_Anim.GetBool("翻滾") && !主角_Anim.GetBool("防禦") && !主角_Anim.GetBool("防禦被打") && !主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("轉轉") && !主角_Anim.GetBool("Skill2集氣ing") && !主角_Anim.GetBool("在拔收刀"))
        {
            Speed = 4.5f;

            if (!栓鎖開關2 && 跳躍次數 == 0 && !Add水濺起.inWater)
            {
                StartCoroutine(跑步Sound(跑步, 0.7f));
            }
        }

    }

    private void CamCtrl()
    {


        // Turns back on the FollowTransform that AutoCamFollowMode disabled.
        if (!鏡頭自動跟隨相關.攝影機Target.GetComponent<FollowTransform>().enabled)
        {
            鏡頭自動跟隨相關.攝影機Target.GetComponent<FollowTransform>().enabled = true;


        } if (鏡頭自動跟隨相關.autoFollowTmp && !鏡頭自動跟隨相關.AutoClick)
        {
            // Turning AutoClick off drops the follow target and the UI's tr.
            鏡頭自動跟隨相關.autoFollowTmp = null;

            鏡頭自動跟隨相關.AutoFollowCamModeUIForMonSter.MachAboutInfo.tr = null;
            鏡頭自動跟隨相關.AutoFollowCamModeUIForMonSter.MachAboutInfo.tr = 鏡頭自動跟隨相關.autoFollowTmp;
        } if (主角_Anim.GetBool("鏡頭跟隨ing"))
        {
            // Clears the bool that AutoCamFollowMode sets on entry.
            主角_Anim.SetBool("鏡頭跟隨ing", false);

        }
        // Scrolling forward shortens the distance: a scroll of 0.1 at sensitivity 1 lowers
        // smoothDis by 0.3.
        smoothDis -= Input.GetAxis("Mouse ScrollWheel") * 3 * SoundAndMusicManager.靈敏度_Mouse;

        if (Mathf.Abs(Input.GetAxis("Mid Joy Ver")) > 0f)
        {

            smoothDis -= Input.GetAxis("Mid Joy Ver") * 3 * SoundAndMusicManager.靈敏度_JoyStick;
        }

        // Distance eases toward smoothDis at 10 × deltaTime, then both are clamped to 2..6, so
        // scrolling past either end has no lasting effect.
        smoothfw.distance = Mathf.Lerp(smoothfw.distance, smoothDis, Time.deltaTime * 10);
        smoothDis = Mathf.Clamp(smoothDis, 2f, 6);
        smoothfw.distance = Mathf.Clamp(smoothfw.distance, 2f, 6);

        // Eases toward FieloViewTemp, so the 65 pulse from 鏡頭伸縮 shows as a brief widening that
        // settles back.
        主角Cam.fieldOfView = Mathf.Lerp(主角Cam.fieldOfView, FieloViewTemp, Time.deltaTime * 8);
        // Pitch runs while the mouse lock is on or the right stick is pushed at least halfway.
        if (CameraMouseMoveLocker || Mathf.Abs(Input.GetAxis("Right Joy Ver")) >= 0.5f)
        {

            // The mouse moves the pitch by a constant step per unit of mouse motion; the held stick
            // moves it by frame time, so its speed does not follow the frame rate.
            // Height stays within −1..5.
            smoothfw.height -= Input.GetAxis("Mouse Y") * Time.fixedDeltaTime * 5 * SoundAndMusicManager.靈敏度_Mouse;
            smoothfw.height -= Input.GetAxis("Right Joy Ver") * Time.deltaTime * 10 * SoundAndMusicManager.靈敏度_JoyStick;
            smoothfw.height = Mathf.Clamp(smoothfw.height, -1, 5);

        }
        // The stick turns yaw by 5° × axis × sensitivity each frame, not scaled by deltaTime.
        if (Mathf.Abs(Input.GetAxis("Right Joy Hor")) > 0.2f)
        {

            攝影機追蹤Targect.transform.eulerAngles += new Vector3(0, Input.GetAxis("Right Joy Hor") * 5f * SoundAndMusicManager.靈敏度_JoyStick, 0);
        }

        else if (Input.GetAxis("Joy Trigger") > 0.5f || Input.GetKeyDown(KeyCode.Tab))
        {
            // Runs only when the yaw stick is idle. It restores FOV, height and distance 5, and
            // copies the character parent's rotation into the tracking target.
            if (!isOnePressTrigger)
            {
                isOnePressTrigger = true;
                FieloViewTemp = OrgCamerafiledofView;
                主角Cam.GetComponent<SmoothFolow>().height = OrgCameraHeight;
                smoothDis = 5;
                攝影機追蹤Targect.transform.eulerAngles = 主角_Anim.transform.parent.transform.eulerAngles;
            }
        }
        else
        {
            isOnePressTrigger = false;
        }
        if (CameraMouseMoveLocker)
        {

            // Added after the stick and reset branches, so mouse and stick yaw add together in one
            // frame.
            攝影機追蹤Targect.transform.eulerAngles += new Vector3(0, Input.GetAxis("Mouse X") * 3 * SoundAndMusicManager.靈敏度_Mouse, 0);

        }
    }

    /// <summary>
    /// Auto-follow camera: it takes over the camera target from FollowTransform, sets distance and
    /// height from how far the target is, and turns the camera target toward it.
    /// </summary>
    private void AutoCamFollowMode()
    {
        // Pausing returns before any state is touched.
        if (鏡頭自動跟隨相關.FollowTransfromPause) { return; }

        // A missing or destroyed target leaves auto mode for this frame; LateUpdate decides again
        // next frame from AutoClick and autoFollowTmp.
        if (!鏡頭自動跟隨相關.autoFollowTmp)
        {
            鏡頭自動跟隨相關.AutoFollowMode = false;
            return;
        }
        // Gives the UI the follow target only when it has none.
        if (鏡頭自動跟隨相關.AutoFollowCamModeUIForMonSter.MachAboutInfo.tr == null)
        {



            鏡頭自動跟隨相關.AutoFollowCamModeUIForMonSter.MachAboutInfo.tr = 鏡頭自動跟隨相關.autoFollowTmp;



        }
        if (鏡頭自動跟隨相關.攝影機Target.GetComponent<FollowTransform>().enabled)
        {

            // With FollowTransform off, only this method positions the camera target.
            鏡頭自動跟隨相關.攝影機Target.GetComponent<FollowTransform>().enabled = false;

        } if (!主角_Anim.GetBool("鏡頭跟隨ing"))
        {

            主角_Anim.SetBool("鏡頭跟隨ing", true);

        }

        // Distance from the followed target to the camera target, used for both zoom and turn
        // rate.
        float dis = Vector3.Distance(鏡頭自動跟隨相關.autoFollowTmp.position, 鏡頭自動跟隨相關.攝影機Target.position);
        // FollowDis = 6 − min(dis²/190, 4). dis 0 gives 6, dis 19 gives 6 − 1.9 = 4.1, and from
        // about 27.6 onward it stays at 2.
        鏡頭自動跟隨相關.FollowDis = 6 - (Mathf.Pow(dis, 2) / 190f > 4 ? 4 : Mathf.Pow(dis, 2) / 190f);
        // FollowHeig = 1.3 × (FollowDis/2 − 1): 6 gives 2.6, 4.1 gives about 1.37, and 2 gives 0.
        鏡頭自動跟隨相關.FollowHeig = 鏡頭自動跟隨相關.FollowDis / 2f - 1 + 0.3f * (鏡頭自動跟隨相關.FollowDis / 2f - 1);



        // smoothDeltaTime is used as the lerp fraction, so distance and height close the gap
        // slowly.
        主角Cam.GetComponent<SmoothFolow>().distance = Mathf.Lerp(主角Cam.GetComponent<SmoothFolow>().distance, 鏡頭自動跟隨相關.FollowDis, Time.smoothDeltaTime);
        主角Cam.GetComponent<SmoothFolow>().height = Mathf.Lerp(主角Cam.GetComponent<SmoothFolow>().height, 鏡頭自動跟隨相關.FollowHeig, Time.smoothDeltaTime);
        // The camera target drifts toward the player plus the FollowTransform offset at 3 ×
        // smoothDeltaTime.
        鏡頭自動跟隨相關.攝影機Target.position = Vector3.Lerp(鏡頭自動跟隨相關.攝影機Target.position, transform.position + 鏡頭自動跟隨相關.攝影機Target.GetComponent<FollowTransform>().offsertSet, Time.smoothDeltaTime * 3);
        // Horizontal direction to the target, divided by its own flat length d to give a unit
        // vector.
        Vector3 dirDir = 鏡頭自動跟隨相關.autoFollowTmp.position - 鏡頭自動跟隨相關.攝影機Target.position;
        dirDir.y = 0;
        float d = Mathf.Sqrt(Mathf.Pow(dirDir.x, 2) + Mathf.Pow(dirDir.z, 2));

        dirDir = dirDir / d;
        // rate = min(dis²/6, 6): dis 2 gives about 0.67 and dis 6 or more gives 6, so nearby
        // targets are turned toward more slowly.
        float rate = Mathf.Pow(dis, 2) / 6;
        rate = rate > 6 ? 6 : rate;
        鏡頭自動跟隨相關.攝影機Target.forward = Vector3.Slerp(鏡頭自動跟隨相關.攝影機Target.forward, dirDir, Time.smoothDeltaTime * rate);



    }

    /// <summary>
    /// Turns input and animator state into movement, facing, rolls, jumps and the jump attack, then
    /// applies gravity and moves the controller.
    /// </summary>
    private void Action(CharacterController ctrl)
    {
        // Free grounded control needs comboState 0 and none of these states. Otherwise the combo
        // branch below handles steering.
        if (主角_Anim.GetFloat("comboState") == 0 && ctrl.isGrounded && !主角_Anim.GetBool("防禦被打") && !主角_Anim.GetBool("翻滾ing") && !主角_Anim.GetBool("Skill2集氣Up"))
        {

            CombofwdTmp = false;
            // Movement here needs input beyond 0.2 and the animator's 速度 above 0.5, besides the
            // state checks.
            if ((Input.GetButton("Horizontal") || Input.GetButton("Vertical") || Mathf.Abs(Input.GetAxis("Left Joy Hor")) > 0.2f || Mathf.Abs(Input.GetAxis("Left Joy Ver")) > 0.2f) && !主角_Animator.拔收刀延遲開關 && 主角_Anim.GetFloat("速度") > 0.5f && 主角_Anim.GetFloat("comboState") == 0 && !主角_Anim.GetBool("防禦") && !主角_Anim.GetBool("防禦被打") && !主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("轉轉") && !主角_Anim.GetBool("被打僵") && !主角_Anim.GetBool("Skill2集氣ing"))
            {
                //主角Animator為了攻擊有自動轉正動畫，對原腳色旋轉無效。故先行儲存DirFix再加入。
                DirFix = 攝影機追蹤Targect.transform.forward;
                // Axes are read in the tracking target's space, so forward follows camera yaw. A
                // keyboard diagonal (1,0,1) has length √2 before scaling.
                dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                dir = 攝影機追蹤Targect.transform.TransformDirection(dir);
                // For example, Speed 7 with speedDownRate 0.4 gives 2.8 units per second for
                // straight input.
                dir *= Speed * speedDownRate;
                dirTmpLachFwd = dir;
                // A roll snaps facing at once to the move direction instead of slerping.
                if (Input.GetKey(KeyCode.Z) || Input.GetButton("Joy B"))
                {
                    if (!主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing"))
                    {

                        主角_Anim.SetBool("翻滾", true);
                        主角_Anim.transform.parent.transform.forward = dirTmpLachFwd;

                    }
                }



            }
            else
            {
                // While hit, dir is left as is so knockback from the coroutines continues.
                // Otherwise all of dir, including y, is zeroed.
                if (!主角_Anim.GetBool("被打") && !主角_Anim.GetBool("被打僵"))
                {
                    dir = Vector3.zero;
                }
                DirFix = Vector3.zero;
            }
            // Because dirTmpLachFwd keeps the last move direction, turning continues after the
            // keys are released.
            if (dirTmpLachFwd != Vector3.zero)
            {
                主角_Anim.transform.parent.transform.forward = Vector3.Slerp(主角_Anim.transform.parent.transform.forward, dirTmpLachFwd, Time.deltaTime * 旋轉LerpRate);
            }
        }
        else
        {


            // During combos, steering and roll cancel are allowed only on the ground.
            if (ctrl.isGrounded)
            {
                // Matches the combo float by its invariant string form, so only values printing
                // exactly as these texts hit a case. 1.1, 2.1 and 5.1 deliberately do nothing.
                switch (Convert.ToString(主角_Anim.GetFloat("combo"), System.Globalization.CultureInfo.InvariantCulture)) {
// Combo 0.6 clears the jump and dash flags and restores gravity 50.
case "0.6":
                        跳設定一次 = false;
                        順衝一次 = false;
                        JumpCount = 0;
                        重力 = 50;
                   
                        break;
                    case "1.1":
                        break;
                    case "2.1":
                        break;
                    // Combo 3.1 and 4.1 let input steer slowly, at 1 × deltaTime.
                    case "3.1":
                        dirTmpLachFwd = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                        dirTmpLachFwd = 攝影機追蹤Targect.transform.TransformDirection(dirTmpLachFwd);
                        if (dirTmpLachFwd != Vector3.zero)
                        {
                            主角_Anim.transform.parent.transform.forward = Vector3.Slerp(主角_Anim.transform.parent.transform.forward, dirTmpLachFwd, Time.deltaTime);
                        }
                        break;
                    case "4.1":
                        dirTmpLachFwd = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                        dirTmpLachFwd = 攝影機追蹤Targect.transform.TransformDirection(dirTmpLachFwd);
                        if (dirTmpLachFwd != Vector3.zero)
                        {
                            主角_Anim.transform.parent.transform.forward = Vector3.Slerp(主角_Anim.transform.parent.transform.forward, dirTmpLachFwd, Time.deltaTime);
                        }
                        break;
                    case "5.1":
                        break;
                }
                



                // A roll can cancel a combo only when the animator's 速度 exceeds 1 and no charge
                // state is active.
                if (主角_Anim.GetFloat("comboState") > 0)
                {
                    if (Input.GetKey(KeyCode.Z) || Input.GetButton("Joy B"))
                    {
                        if (!主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing") && 主角_Anim.GetFloat("速度") > 1 && !主角_Anim.GetBool("Skill2集氣ing") && !主角_Anim.GetBool("Skill3集氣ing"))
                        {
                            dirTmpLachFwd = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                            dirTmpLachFwd = 攝影機追蹤Targect.transform.TransformDirection(dirTmpLachFwd);


                            主角_Anim.transform.parent.transform.forward = dirTmpLachFwd;

                            主角_Anim.SetBool("翻滾", true);
                        }
                    }

                }
            }




            // States 7.31 to 7.33 allow slow steering on the ground or in the air.
            if (主角_Anim.GetFloat("comboState") == 7.31f || 主角_Anim.GetFloat("comboState") == 7.32f || 主角_Anim.GetFloat("comboState") == 7.33f)
            {



                dirTmpLachFwd = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                dirTmpLachFwd = 攝影機追蹤Targect.transform.TransformDirection(dirTmpLachFwd);
                if (dirTmpLachFwd != Vector3.zero)
                {
                    主角_Anim.transform.parent.transform.forward = Vector3.Slerp(主角_Anim.transform.parent.transform.forward, dirTmpLachFwd, Time.deltaTime);
                }

            }


        }

        //落地
        if (ctrl.isGrounded == true && 跳躍次數 != 0)
        {
            // On the first grounded frame after a jump it plays sound 15, triggers the run effect,
            // and clears the jump bools, the count and gravity.
            transform.parent.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(15);
            產生跑步eff 產生跑步 = 主角_Anim.gameObject.transform.FindChild("產生跑步Eff").gameObject.GetComponent<產生跑步eff>();
            產生跑步.產生跑步sw = true;

            主角_Anim.SetBool("跳1開關", false);
            主角_Anim.SetBool("跳2開關", false);
            主角_Anim.SetBool("跳攻1", false);
            跳躍次數 = 0;

            重力 = 50;
        }

        //跳躍次數有可能為2，此區為判定。


        if (主角_Anim.GetFloat("combo") == 0.1f)
        {
            // Jumps and jump attacks are read only while the combo float equals 0.1f.
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Joy A"))
            {
                // At most two jumps before landing, and none in the listed comboState values.
                if (跳躍次數 < 2 && !主角_Anim.GetBool("跳攻1") && !主角_Anim.GetBool("翻滾ing") && !主角_Anim.GetBool("被打") && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("防禦") && !主角_Anim.GetBool("在拔收刀") && 主角_Anim.GetFloat("comboState") != 6 && 主角_Anim.GetFloat("comboState") != 4 && 主角_Anim.GetFloat("comboState") != 0.4f && 主角_Anim.GetFloat("comboState") != 0.45f && 主角_Anim.GetFloat("comboState") != 0.111f && 主角_Anim.GetFloat("comboState") != 7.1f && 主角_Anim.GetFloat("comboState") != 7.2f && 主角_Anim.GetFloat("comboState") != 7.31f && 主角_Anim.GetFloat("comboState") != 7.32f && 主角_Anim.GetFloat("comboState") != 7.33f && 主角_Anim.GetFloat("comboState") != 0.5f && 主角_Anim.GetFloat("comboState") != 0.11f && 主角_Anim.GetFloat("comboState") != 7.41f && 主角_Anim.GetFloat("comboState") != 7.42f)
                {
                    //如果,1攻/連段2攻(有上昇力)
                    重力 = 50;
                    // Builds "跳1開關" or "跳2開關" from the count.
                    主角_Anim.SetBool("跳" + (跳躍次數 + 1) + "開關", true);
                    跳躍次數++;
                    // dir.y is set, not added. With JumpHeight 8 and gravity 50 the rise lasts
                    // about 0.16 s and peaks near 8²/(2·50) = 0.64 units.
                    dir.y = JumpHeight;

                }

            }

            //跳中,有判定
            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Joy X"))
            {
                // A jump attack needs to be airborne, with no attack already under way and 拔刀 set.
                if (跳躍次數 > 0 && !主角_Anim.GetBool("跳攻1") && 主角_Anim.GetBool("拔刀"))
                {

                    產生跑步eff 產生跑步 = 主角_Anim.gameObject.transform.FindChild("產生跑步Eff").gameObject.GetComponent<產生跑步eff>();
                    產生跑步.產生跑步sw = true;

                    主角_Anim.SetBool("跳攻1", true);
                    StartCoroutine(跳攻結束(0.5f));

                }
            }
        }
        //結束跳躍


        dir.y -= 重力 * Time.deltaTime;


        // In comboState 4 the controller is not moved, though dir.y still decreases.
        if (主角_Anim.GetFloat("comboState") != 4)
        {
            ctrl.Move(dir * Time.deltaTime);
        }

    }
    /// <summary>
    /// Sets every bool to false except 拔刀 and the names passed in, and sets every float to 0
    /// whatever names are passed. Int and trigger parameters are left unchanged.
    /// </summary>
    public void Reset主角AnimParameters(params string[] strs)
    {
        List<string> strsList = new List<string>();
        foreach (string str in strs)
        {
            strsList.Add(str);
        }
        // Reads 主角_Anim.parameters on each use inside the loop.
        for (int i = 0; i < 主角_Anim.parameters.Length; i++)
        {
            AnimatorControllerParameterType type = 主角_Anim.parameters[i].type;
            switch (type)
            {
                case AnimatorControllerParameterType.Bool:
                    if (主角_Anim.parameters[i].name != "拔刀" && !strsList.Contains(主角_Anim.parameters[i].name))
                    {
                        主角_Anim.SetBool(主角_Anim.parameters[i].name, false);
                    }
                    break;
                case AnimatorControllerParameterType.Float:
                    主角_Anim.SetFloat(主角_Anim.parameters[i].name, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the dash flag and count to Startrate, and after time seconds to Endrate, clearing the
    /// flag and JumpCount.
    /// </summary>
    private IEnumerator 順衝(float time,float Startrate,float Endrate)
    {
        順衝一次 = true;
        順衝SW = true;
        順衝count = Startrate;
        yield return new WaitForSeconds(time);
        順衝count = Endrate;
        順衝SW = false;
        JumpCount = 0;
    }

    /// <summary>
    /// Freezes the jump attack in mid-air: count 2, gravity 0 and dir zeroed. After 0.1 s it gives
    /// a small lift of 2.2, and after time more seconds gravity becomes 25 until landing restores
    /// 50.
    /// </summary>
    private IEnumerator 跳攻結束(float time)
    {
        跳躍次數 = 2;
        重力 = 0;
        dir.x = 0;
        dir.y = 0;
        dir.z = 0;
        yield return new WaitForSeconds(0.1f);
        dir.y = 2.2f;
        yield return new WaitForSeconds(time);
        重力 = 25;
    }
    /// <summary>
    /// Plays sound 11 unless latched, then holds the latch for s seconds.
    /// </summary>
    private IEnumerator 走路Sound(AudioClip aud, float s)
    {
        if (!栓鎖開關)
        {
            transform.parent.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(11);
        }
        栓鎖開關 = true;

        yield return new WaitForSeconds(s);
        栓鎖開關 = false;
    }
    /// <summary>
    /// Plays sound 11 and pulses the run effect twice. With s 0.7 the pulses fall at 0 and 0.35 s,
    /// and the latch clears at 0.7 s.
    /// </summary>
    private IEnumerator 跑步Sound(AudioClip aud, float s)
    {
        if (產生跑步 == null)
        {
            產生跑步 = 主角_Anim.gameObject.transform.FindChild("產生跑步Eff").gameObject.GetComponent<產生跑步eff>();
        }

        if (!栓鎖開關2)
        {
            transform.parent.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(11);
        }

        栓鎖開關2 = true;

        if (!Add水濺起.inWater)
        {
            // No effect pulse while in water; Add水濺起.inWater is checked again before the second
            // pulse.
            產生跑步.產生跑步sw = true;
        }
        yield return new WaitForSeconds(s / 2);
        if (!Add水濺起.inWater)
        {
            產生跑步.產生跑步sw = true;
        }
        yield return new WaitForSeconds(s / 2);
        栓鎖開關2 = false;
    }

    #region  呼叫函式
    #region 被打相關
    //以下與MonsterController相對應。
    //0格擋壓退
    //1普通壓退Coroutine
    //2僵直Coroutine
    public IEnumerator 防禦後退(Vector3 HitFwd, float 力度)
    {
        // All three hit coroutines open the same way: a 0.1 s shake on all axes and a 0.1 s FOV
        // pulse to 65.
        震動.開始延遲 = 0;
        震動.晃動時間 = 0.1f;
        震動.X軸_晃動 = true;
        震動.Y軸_晃動 = true;
        震動.Z軸_晃動 = true;
        震動.晃動開關_static = true;
        StartCoroutine(鏡頭伸縮(65, 0.1f));

        // Only when comboState is 0. Guard-hit is on for 0.05 s, dir is HitFwd × 力度 × 6, and the
        // character turns to face the hit. dir stays until Action overwrites it.
        if (主角_Anim.GetFloat("comboState") == 0)
        {
            主角_Anim.SetBool("防禦被打", true);
            dir = HitFwd;
            dir *= 力度 * 6;
            dirTmpLachFwd = -HitFwd;
            主角_Anim.transform.parent.transform.forward = dirTmpLachFwd;
            yield return new WaitForSeconds(0.05f);
            主角_Anim.SetBool("防禦被打", false);
        }

    }
    public IEnumerator 被打後退(Vector3 HitFwd, float 力度)
    {
        震動.開始延遲 = 0;
        震動.晃動時間 = 0.1f;
        震動.X軸_晃動 = true;
        震動.Y軸_晃動 = true;
        震動.Z軸_晃動 = true;
        震動.晃動開關_static = true;
        StartCoroutine(鏡頭伸縮(65, 0.1f));

        // Below comboState 3 and outside the listed states. dir is HitFwd × 力度 × 3 for 0.25 s and
        // then zeroed.
        if (主角_Anim.GetFloat("comboState") < 3 && 主角_Anim.GetFloat("comboState") != 0.4f && 主角_Anim.GetFloat("comboState") != 0.45f && 主角_Anim.GetFloat("comboState") != 0.111f && !主角_Anim.GetBool("死亡ing"))
        {
            主角_Anim.SetBool("被打", true);
            主角_Anim.SetBool("被打等待起身", true);
            dir = HitFwd;
            dir *= 力度 * 3;
            dirTmpLachFwd = -HitFwd;
            主角_Anim.transform.parent.transform.forward = dirTmpLachFwd;
            yield return new WaitForSeconds(0.25f);
            dir = Vector3.zero;
        }
    }
    public IEnumerator 被打僵直後退(Vector3 HitFwd, float 力度)
    {
        震動.開始延遲 = 0;
        震動.晃動時間 = 0.1f;
        震動.X軸_晃動 = true;
        震動.Y軸_晃動 = true;
        震動.Z軸_晃動 = true;
        震動.晃動開關_static = true;
        StartCoroutine(鏡頭伸縮(65, 0.1f));

        // Also skipped while 死亡等待起身 is set. It fires a trigger rather than a bool, with force × 6
        // for 0.05 s.
        if (主角_Anim.GetFloat("comboState") < 3 && 主角_Anim.GetFloat("comboState") != 0.4f && 主角_Anim.GetFloat("comboState") != 0.45f && 主角_Anim.GetFloat("comboState") != 0.111f && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("死亡等待起身"))
        {
            主角_Anim.SetTrigger("被打僵");
            dir = HitFwd;
            dir *= 力度 * 6;
            dirTmpLachFwd = -HitFwd;
            主角_Anim.transform.parent.transform.forward = dirTmpLachFwd;
            yield return new WaitForSeconds(0.05f);
            dir = Vector3.zero;
        }
    }
#endregion
    /// <summary>
    /// Lets callers start the dash without holding a coroutine themselves.
    /// </summary>
    public void Callcombo衝刺(Vector3 HitFwd, float 力度, float 時間, float StartDelay)
    {
        StartCoroutine(combo衝刺(HitFwd, 力度, 時間, StartDelay));
    }
    /// <summary>
    /// After StartDelay, unless dead, dir is HitFwd × 力度 × 3 for 時間 seconds; a unit HitFwd with 力度
    /// 2 gives 6 units per second.
    /// </summary>
    public IEnumerator combo衝刺(Vector3 HitFwd, float 力度, float 時間, float StartDelay)
    {
        yield return new WaitForSeconds(StartDelay);
        if (!主角_Anim.GetBool("死亡ing"))
        {
            dir = HitFwd;
            dir *= 力度 * 3;

            yield return new WaitForSeconds(時間);
            dir = Vector3.zero;
        }
    }

    /// <summary>
    /// Restores 60 afterward, not the FOV recorded in Start.
    /// </summary>
    public IEnumerator 鏡頭伸縮(float value, float time)
    {
        FieloViewTemp = value;
        yield return new WaitForSeconds(time);
        FieloViewTemp = 60;
    }

    /// <summary>
    /// Cancels a pending restore, so repeated calls keep the slowdown. Each call also takes 0.00002
    /// off the HP image fill.
    /// </summary>
    public void 吃毒減速()
    {
        CancelInvoke("IV離開毒");

        transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.00002f;
        speedDownRate = 0.4f;

    }
    public void 離開毒()
    {
        // Restores speed one frame's duration later, unless 吃毒減速 runs first and cancels it.
        Invoke("IV離開毒", Time.deltaTime);
    }
    public void IV離開毒()
    {
        speedDownRate = 1;
    }






    #endregion
}
