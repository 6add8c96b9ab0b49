/*
 * Runs a scripted camera move for the local player. When 運鏡CKAbouts.運鏡開關 turns on, Update calls
 * OneShotSet, which stops the player's character and starts the 運鏡 coroutine on the player's
 * camera. That coroutine waits for 開始運鏡, points the rig's FollowTransform at this object, holds
 * while 運鏡開關 stays on, then steers back to the saved target. While it runs, Update eases the
 * SmoothFolow distance, height and facing toward followinfo and followfwd, which the coroutine
 * sets. 電影模式開關 brackets the move by setting 電影黑底's 顯示 flag and shifting in-game UI off screen and
 * back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraPoint劇情運鏡Click : MonoBehaviour {

    /// <summary>
    /// Last seen value of 運鏡開關, so Update reacts only when it changes from off to on.
    /// </summary>
    bool 運鏡開關Ck;

    [System.Serializable]
    public struct 運鏡CKAbout
    {
        public bool 運鏡開關;
        public bool 開始運鏡;
    }

    public 運鏡CKAbout 運鏡CKAbouts;

    [HideInInspector]
    [SerializeField]
    public Animator ThisAnim;
    [HideInInspector]
    [SerializeField]
    public FollowTransform ThisFwTr;
    bool 運鏡ing;
    SmoothFolow sm;
    [SerializeField]
    public 惡鯊登場設定[] followObjArray= new 惡鯊登場設定[2];
    /// <summary>
    /// x is the SmoothFolow distance and y the height the camera eases toward once the move starts,
    /// 9 and 3 by default.
    /// </summary>
    public Vector3 Startfollowinfo =new Vector3(9,3,0);
    public Vector3 followinfo = Vector3.zero;
    public Vector3 followfwd = Vector3.zero;
    /// <summary>
    /// Sign of the UI shift in 電影模式開關: +1 moves elements by (10000,10000), then it flips so the
    /// next call moves them back.
    /// </summary>
    int nav = 1;

    public void UseAnimator(int triggerID)
    {
        // The trigger name is the number as text, so 3 fires the trigger "3".
        ThisAnim.SetTrigger(triggerID.ToString());
    }

    public void UseFollow(int fwID)
    {
        if (ThisFwTr)
        {
            // fwID must be a valid index into followObjArray; the chosen entry's first child
            // becomes the follow target and this object's Animator is turned off.
            ThisFwTr.target = followObjArray[fwID].transform.GetChild(0);
            GetComponent<Animator>().enabled = false;
        }
    }

	void Awake () {
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());

        ThisAnim = GetComponent<Animator>();
        if (GetComponent<FollowTransform>())
        {
            ThisFwTr = GetComponent<FollowTransform>();
            StartCoroutine(Find惡殺Array());
        }

		
	}

    void Start () {
	
	}

    IEnumerator Find惡殺Array()
    {
        while(true)
        {
            // Checks about once a frame until more than one 惡鯊登場設定 exists, then takes them all and
            // stops; with one or none it keeps waiting.
            yield return new WaitForSeconds(0);
            if (FindObjectsOfType<惡鯊登場設定>().Length > 1)
            {
                followObjArray = FindObjectsOfType<惡鯊登場設定>();
                break;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (運鏡開關Ck != 運鏡CKAbouts.運鏡開關)
        {
            運鏡開關Ck = 運鏡CKAbouts.運鏡開關;
            if (運鏡開關Ck)
            {
                OneShotSet();

                
            }
        }

        if (運鏡ing && sm!=null) {
            // Each frame closes a 3*deltaTime share of the gap: at 60 fps a distance of 5 heading
            // for 9 becomes 5.2, so the change slows near the goal.
            sm.distance = Mathf.Lerp(sm.distance, followinfo.x, Time.deltaTime*3);
            sm.height = Mathf.Lerp(sm.height, followinfo.y, Time.deltaTime*3);
            // followfwd is re-read from the current follow target every frame, then the rig's
            // facing is slerped toward it.
            followfwd = sm.target.GetComponent<FollowTransform>().target.forward;
            sm.target.forward = Vector3.Slerp(sm.target.forward, followfwd,Time.deltaTime*4);
        }

    }

    void OneShotSet()
    {
        GameObject go = GameObject.FindGameObjectWithTag("PlayerAnimator");
        // Only the local player's copy runs the move; speed and direction are zeroed first so the
        // character stands still.
        if (go.transform.root.GetComponent<遊戲初始化>().isLocalPlayer)
        {
            go.GetComponentInParent<CharMove>().主角_Anim.SetFloat("速度", 0);
            go.GetComponentInParent<CharMove>().dir = Vector3.zero;
            StartCoroutine(運鏡(go.GetComponentInParent<CharMove>().主角Cam));

        }


    }

    IEnumerator 運鏡(Camera cam)
    {
        MoveTrigger.isMoving = true;
        電影模式開關(true);

        while (!運鏡CKAbouts.開始運鏡)
        {
            yield return new WaitForSeconds(0.05f);
        }

        sm = cam.GetComponent<SmoothFolow>();
        // The rig's FollowTransform enabled state, target, distance, height and facing are saved
        // here and restored at the end, and the audio listener moves to the camera meanwhile.
        bool CamsetTmp = sm.target.GetComponent<FollowTransform>().enabled;
        if(!CamsetTmp) sm.target.GetComponent<FollowTransform>().enabled = true;
        Transform targTmp = sm.target.GetComponent<FollowTransform>().target;
        if (targTmp.GetComponent<AudioListener>())
        {
            targTmp.GetComponent<AudioListener>().enabled = false;
        }
        if (sm.GetComponent<AudioListener>())
        {
            sm.GetComponent<AudioListener>().enabled = true;
        }
        Vector3 verTmp = new Vector3(sm.distance, sm.height, 0);
        Vector3 fwdTmp = sm.target.forward;
        followinfo = Startfollowinfo;
    


        運鏡ing = true;
        sm.use矯正 = false;
        sm.target.GetComponent<FollowTransform>().跟隨緊密度 = 1;
        sm.target.GetComponent<FollowTransform>().target = transform;
        followfwd = sm.target.GetComponent<FollowTransform>().target.forward;

        // 跟隨緊密度 climbs from 1 by 0.1 every 0.05 s, reaching 2 after about 10 steps.
        while (sm.target.GetComponent<FollowTransform>().跟隨緊密度 < 2)
        {
            yield return new WaitForSeconds(0.05f);
            sm.target.GetComponent<FollowTransform>().跟隨緊密度 += 0.1f;
        }
 

        while (運鏡CKAbouts.運鏡開關)
        {
            if (運鏡CKAbouts.運鏡開關)
            {
                yield return new WaitForSeconds(0.05f);
            }
        }

        followinfo = verTmp;
        followfwd = fwdTmp;
        sm.target.GetComponent<FollowTransform>().target = targTmp;
        sm.target.GetComponent<FollowTransform>().跟隨緊密度 = 1;
        // Up to 160 steps of 1/64 s (2.5 s) raise 跟隨緊密度 by 0.15 each, from 1 to at most 25, ending
        // early once the rig is within 1.2 units of the saved target.
        for (int i = 0;i < 160;i++)
        {
            yield return new WaitForSeconds(0.015625f);
            sm.target.GetComponent<FollowTransform>().跟隨緊密度 += 0.15f;
            if (Vector3.Distance(sm.target.GetComponent<FollowTransform>().target.position, sm.target.position) <= 1.2f)
            {
                
                break;
            }
        }

        // If the steps run out first, this waits for the 1.2-unit distance before finishing the
        // move.
        while (Vector3.Distance(sm.target.GetComponent<FollowTransform>().target.position, sm.target.position) > 1.2f)
        {
            yield return new WaitForSeconds(0.05f);
        }
        sm.target.GetComponent<FollowTransform>().跟隨緊密度 = 5;
        電影模式開關(false);
        // 開始運鏡 is cleared so the next move waits for it again.
        運鏡CKAbouts.開始運鏡 = false;
        if (targTmp.GetComponent<AudioListener>())
        {
            targTmp.GetComponent<AudioListener>().enabled = true;
        }
        if (sm.GetComponent<AudioListener>())
        {
            sm.GetComponent<AudioListener>().enabled = false;
        }
        sm.use矯正 = true;
        運鏡ing = false;
        sm.target.GetComponent<FollowTransform>().enabled = CamsetTmp;
        sm = null;
        MoveTrigger.isMoving = false;
    }

    /// <summary>
    /// The shift direction comes from nav, not sw, so calls must alternate on then off to return
    /// the UI to its place; sw only sets the 顯示 flag.
    /// </summary>
    void 電影模式開關(bool sw)
    {
        Animator 電影黑底 = GameObject.Find("GameUI/電影黑底").GetComponent<Animator>();
        Transform 遊戲中UI = GameObject.Find("GameUI/遊戲中UI").transform;
        Transform 節奏系統相關 = GameObject.Find("GameUI/節奏系統相關").transform;
        Transform 計時器 = GameObject.Find("GameUI/計時器").transform;
        電影黑底.SetBool("顯示",sw);



        foreach (Image gb in 遊戲中UI.GetComponentsInChildren<Image>())
        {
            RectTransform recTr = gb.GetComponent<RectTransform>();
            recTr.localPosition = recTr.localPosition + nav * new Vector3(10000, 10000, 0);
        }

        foreach (RawImage gb in 遊戲中UI.GetComponentsInChildren<RawImage>())
        {
            RectTransform recTr = gb.GetComponent<RectTransform>();
            recTr.localPosition = recTr.localPosition + nav * new Vector3(10000, 10000, 0);
        }

        foreach (Text gb in 遊戲中UI.GetComponentsInChildren<Text>())
        {
            RectTransform recTr = gb.GetComponent<RectTransform>();
            recTr.localPosition = recTr.localPosition + nav * new Vector3(10000, 10000, 0);
        }

        foreach (Image gb in 節奏系統相關.GetComponentsInChildren<Image>())
        {
            RectTransform recTr = gb.GetComponent<RectTransform>();
            recTr.localPosition = recTr.localPosition + nav * new Vector3(10000, 10000, 0);
        }

        foreach (Image gb in 計時器.GetComponentsInChildren<Image>())
        {
            RectTransform recTr = gb.GetComponent<RectTransform>();
            recTr.localPosition = recTr.localPosition + nav * new Vector3(10000, 10000, 0);
        }
        nav = nav * -1;
    }

}
