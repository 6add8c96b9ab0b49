/*
 * Keeps a networked shark monster hidden and inert until its entrance, then stages that entrance.
 * Check first waits until more than one object carries the monster tag. Once the count falls to
 * exactly one, Update shows the shark, runs 登場設定 for the intro timing and runs 運鏡 to move the
 * local player's camera to a cut-scene target and back. Awake hides renderers and disables the AI,
 * HP, sync and sound components through ableInfo unless igr is set. The static 登場ing flag stays
 * true from the start of the entrance until 登場設定 ends. 回復HP sends a heal through a server command
 * to every client.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class 惡鯊登場設定 : NetworkBehaviour {

    [Header("設定種類")]
    public 惡鯊種類 惡鯊種類select;
    public bool igr = false;//是否忽略登場設定
    [Header("參考設定")]
    Collider[] igrCollider = new Collider[3];//忽略狀態下的忽略設定Collider
    /// <summary>
    /// Static, so one flag is shared by every instance of this class.
    /// </summary>
    public static bool 登場ing = false;
    bool 已載入 = false, 已登場 = false;
    public bool 登場完畢 = false;
    public BoxCollider bx1, bx2;
    public SphereCollider sp1;
    public string 怪物標籤 = "MonSterCount_1_開始地區";
    Animator MyRootanim;
    傷害顯示And怪物AI Settinganim;

    //攝影機參數
    bool 運鏡ing = false;
    /// <summary>
    /// x is the follow camera distance and y its height; LateUpdate eases toward them while 運鏡ing
    /// is set.
    /// </summary>
    public Vector3 followinfo = Vector3.zero;

    public Vector3 followfwd = Vector3.zero;
    /// <summary>
    /// Sign for 電影模式開關's UI shift: +1 moves the HUD by +10000, then it flips so the next call moves
    /// it back.
    /// </summary>
    int nav = 1;
    SmoothFolow sm;

    public AudioClip 回復sd;

    void Awake()
    {
        // With igr false the shark starts invisible and inert; ableInfo turns NetworkAnimator off
        // whatever its argument.
        if (!igr) { ableInfo( false ); }
        igrCollider[0] = bx1;
        igrCollider[1] = bx2;
        igrCollider[2] = sp1;
    }

    void Start()
    {
        MyRootanim = GetComponent<Animator>();
        Settinganim = GetComponent<傷害顯示And怪物AI>();
        StartCoroutine( Check() );
        // Weapon trails stay off until the entrance turns them on in Update.
        XftWeapon.XWeaponTrail[] trails = GetComponentsInChildren<XftWeapon.XWeaponTrail>();
        foreach (XftWeapon.XWeaponTrail t in trails)
        {
            t.enabled = false;
        }
    }

    public void SetCollider( bool value )
    {
        for (int i = 0; i < igrCollider.Length; i++)
        {
            igrCollider[i].isTrigger = value;
        }
    }

    /// <summary>
    /// The two sync components are optional and are only toggled when present.
    /// </summary>
    public void ableInfo( bool isAnimatorSync )
    {
        GetComponent<NetworkAnimator>().enabled = false;
        GetComponent<傷害顯示And怪物AI>().enabled = isAnimatorSync;
        GetComponent<怪物HP>().enabled = isAnimatorSync;
        GetComponent<攻擊判定Ver2>().enabled = isAnimatorSync;
        GetComponent<SoundAndMusicManager>().enabled = isAnimatorSync;
        GetComponentInChildren<UI_ImageChangeLerp>().enabled = isAnimatorSync;

        if (this.gameObject.HasComponent<MonSter_Sync_Position>( ))
            GetComponent<MonSter_Sync_Position>().enabled = isAnimatorSync;

        if (this.gameObject.HasComponent<MonSter_Sync_Roation>( ))
            GetComponent<MonSter_Sync_Roation>().enabled = isAnimatorSync;

        Renderer[] TmpRenderer = GetComponentsInChildren<Renderer>();
        foreach (Renderer renderMh in TmpRenderer)
        {
            renderMh.enabled = isAnimatorSync;
        }
    }

    void Update()
    {
        // The healer kind never runs the entrance sequence.
        if (惡鯊種類select == 惡鯊種類.惡鯊_補師) { return; }

        if (!已載入) { return; }
        if (igr) { return; }//忽略設定就不進行登場定位
        // Check has already seen more than one tagged object, so a count of exactly one means the
        // others are gone; 已登場 stops this from firing twice.
        if (GameObject.FindGameObjectsWithTag( 怪物標籤 ).Length == 1 && !已登場)
        {
            已登場 = true;
            登場ing = true;
            ableInfo( true );
            Renderer[] TmpRenderer = GetComponentsInChildren<Renderer>();
            foreach (Renderer renderMh in TmpRenderer)
            {
                renderMh.enabled = true;
            }

            XftWeapon.XWeaponTrail[] trails = GetComponentsInChildren<XftWeapon.XWeaponTrail>();
            foreach (XftWeapon.XWeaponTrail t in trails)
            {
                t.enabled = true;
            }

            // Only the camera of the local player's character is taken over for the cut scene.
            GameObject[] p = GameObject.FindGameObjectsWithTag( "PlayerAnimator" );
            foreach (GameObject gp in p)
            {
                // 若 動畫 屬於 自己
                if ((gp.transform.root).GetComponent<遊戲初始化>( ).isLocalPlayer)
                {
                    gp.GetComponentInParent<CharMove>( ).主角_Anim.SetFloat( "速度", 0 );
                    StartCoroutine( 運鏡( gp.GetComponentInParent<CharMove>( ).主角Cam ) );
                }
            }

            StartCoroutine( 登場設定() );
        }
    }

    void LateUpdate()
    {
        if (運鏡ing && sm != null)
        {
            // Lerp factor deltaTime*3 is about 0.05 at 60 fps, so each frame closes roughly 5% of
            // the remaining gap.
            sm.distance = Mathf.Lerp( sm.distance, followinfo.x, Time.deltaTime * 3 );
            sm.height = Mathf.Lerp( sm.height, followinfo.y, Time.deltaTime * 3 );
            sm.target.forward = Vector3.Slerp( sm.target.forward, followfwd, Time.smoothDeltaTime * 4 );
        }
    }

    /// <summary>
    /// Polls every 0.5 s and sets 已載入 once more than one tagged object exists, which lets Update
    /// start checking for the entrance.
    /// </summary>
    IEnumerator Check()
    {
        while (true)
        {
            yield return new WaitForSeconds( 0.5f );
            if (GameObject.FindGameObjectsWithTag( 怪物標籤 ).Length > 1)
            {
                已載入 = true;
                break;
            }
        }
    }

    /// <summary>
    /// Waits 2 s, then enables the Animator and sets 登場. After 7 more seconds it hands movement to
    /// the NavMeshAgent, so the entrance ends about 9 s after Update triggers it.
    /// </summary>
    IEnumerator 登場設定()
    {
        yield return new WaitForSeconds( 2 );
        GetComponent<Animator>().enabled = true; // 休息完後啟動登場動畫
        Settinganim.SetBool( "登場", true );
        yield return new WaitForSeconds( 7 );
        GetComponent<NavMeshAgent>().enabled = true; // 登場動畫完畢 啟動導航
        GetComponent<Animator>().enabled = false; // 關閉 Animator
        登場完畢 = true; // 登場完畢
        登場ing = false;
    }

    IEnumerator 運鏡( Camera cam )
    {
        電影模式開關( true );

        sm = cam.GetComponent<SmoothFolow>();

        // 目標角色鏡頭設定
        bool CamsetTmp = sm.target.GetComponent<FollowTransform>().enabled;
        if (!CamsetTmp)
        {
            sm.target.GetComponent<FollowTransform>().enabled = true;
        }

        // 暫存
        Transform targTmp = sm.target.GetComponent<FollowTransform>().target;
        // 主角 聽力失效
        targTmp.GetComponent<AudioListener>().enabled = false;
        // Main Camera 聽力有效
        sm.GetComponent<AudioListener>().enabled = true;

        Vector3 verTmp = new Vector3( sm.distance, sm.height, 0 );
        Vector3 fwdTmp = sm.target.forward;
        // Cut-scene framing is distance 9 and height -3, eased in by LateUpdate; verTmp and fwdTmp
        // keep the old values for the return.
        followinfo = new Vector3( 9, -3, 0 );

        運鏡ing = true;
        sm.use矯正 = false;
        sm.target.GetComponent<FollowTransform>().跟隨緊密度 = 1;
        sm.target.GetComponent<FollowTransform>().target = this.transform.FindChild( "登場鏡頭target" );
        followfwd = sm.target.GetComponent<FollowTransform>().target.transform.forward;
        // 160 waits of 1/64 s take at least about 2.5 s and raise 跟隨緊密度 from 1 by 0.15 a step to
        // about 25.
        for (int i = 0; i < 160; i++)
        {
            yield return new WaitForSeconds( 0.015625f );
            sm.target.GetComponent<FollowTransform>().跟隨緊密度 += 0.15f;
        }
        // Holds the camera on the shark for as long as its first child's animator reports 登場ing.
        while (this.transform.GetChild(0).GetComponent<Animator>().GetBool( "登場ing" ))
        {
            if (this.transform.GetChild(0).GetComponent<Animator>().GetBool( "登場ing" ))
            {
                yield return new WaitForSeconds( 0.05f );
            }
        }
        yield return new WaitForSeconds( 0.8f );
        followinfo = verTmp;
        followfwd = fwdTmp;
        sm.target.GetComponent<FollowTransform>().target = targTmp;
        sm.target.GetComponent<FollowTransform>().跟隨緊密度 = 5;
        // Waits until the pivot is back within 1.2 units of the character before ending cinema
        // mode.
        while (Vector3.Distance( sm.target.GetComponent<FollowTransform>().target.position, sm.target.position ) > 1.2f)
        {
            yield return new WaitForSeconds( 0.05f );
        }

        電影模式開關( false );

        // 主角 聽力有效
        targTmp.GetComponent<AudioListener>().enabled = true;
        // Main Camera 聽力失效
        sm.GetComponent<AudioListener>().enabled = false;

        sm.use矯正 = true;
        運鏡ing = false;
        sm.target.GetComponent<FollowTransform>().enabled = CamsetTmp;
        // 鏡頭 跟隨 腳色
        sm.target.GetComponent<FollowTransform>().target.GetComponent<CharMove>().鏡頭自動跟隨相關.autoFollowTmp = this.transform;

        sm = null;
    }

    /// <summary>
    /// Shows or hides the black-bar overlay and shifts every Image, RawImage and Text in the
    /// gameplay HUD, plus the Images under the rhythm and timer groups, by nav times (10000,
    /// 10000). Calls must alternate: the first moves them off screen and the second moves them
    /// back.
    /// </summary>
    void 電影模式開關( bool sw )
    {
        Animator blackFadeAnim = GameObject.Find( "GameUI/電影黑底" ).GetComponent<Animator>();
        Transform UIgroub = GameObject.Find( "GameUI/遊戲中UI" ).transform;
        Transform tacts = GameObject.Find( "GameUI/節奏系統相關" ).transform;
        Transform Timer = GameObject.Find( "GameUI/計時器" ).transform;

        blackFadeAnim.SetBool( "顯示", sw );

        Image[] Imag = UIgroub.GetComponentsInChildren<UnityEngine.UI.Image>();
        foreach (Image referTrans in Imag)
        {
            RectTransform hc = referTrans.GetComponent<RectTransform>();
            hc.localPosition += (nav) * new Vector3( 10000, 10000, 0 );
        }

        RawImage[] Rimag = UIgroub.GetComponentsInChildren<UnityEngine.UI.RawImage>();
        foreach (RawImage referTrans in Rimag)
        {
            RectTransform hc = referTrans.GetComponent<RectTransform>();
            hc.localPosition += (nav) * new Vector3( 10000, 10000, 0 );
        }

        Text[] Txim = UIgroub.GetComponentsInChildren<UnityEngine.UI.Text>();
        foreach (Text referTrans in Txim)
        {
            RectTransform hc = referTrans.GetComponent<RectTransform>();
            hc.localPosition += (nav) * new Vector3( 10000, 10000, 0 );
        }

        Image[] Imag2 = tacts.GetComponentsInChildren<UnityEngine.UI.Image>();
        foreach (Image referTrans in Imag2)
        {
            RectTransform hc = referTrans.GetComponent<RectTransform>();
            hc.localPosition += (nav) * new Vector3( 10000, 10000, 0 );
        }

        Image[] Imag3 = Timer.GetComponentsInChildren<UnityEngine.UI.Image>();
        foreach (Image referTrans in Imag3)
        {
            RectTransform hc = referTrans.GetComponent<RectTransform>();
            hc.localPosition += (nav) * new Vector3( 10000, 10000, 0 );
        }

        nav *= -1;
    }

    /// <summary>
    /// The Command runs on the server, and its ClientRpc then runs Rpc回復HP on every client.
    /// </summary>
    public void 回復HP()
    {
        Cmd回復HP();
    }


    [Command]
    void Cmd回復HP()
    {
        Rpc回復HP();
    }
    [ClientRpc]
    void Rpc回復HP()
    {
        怪物HP hp = GetComponent<怪物HP>();
        // Each client adds 5000 to its own copy of HpValue and plays the heal sound.
        hp.HpValue = hp.HpValue+5000;
        GetComponentInChildren<AudioSource>().PlayOneShot( 回復sd );
    }
}
