/*
 * Deals hits from the player's combo. Each frame, it checks whether this object is within 擊中距離 of
 * the AtkPoint target and within 100 degrees of the player's facing. If the static switch and
 * combo state allow it, it requests damage once through 傷害顯示And怪物AI. Start and lateFindTarget poll
 * for the target and the player animator, then set locker so Update can run. 時間停頓 slows timeScale
 * and restores it along a curve.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

[NetworkSettings(channel = 0, sendInterval = 0.001f)]
public class 攻擊判定Ver2 : NetworkBehaviour
{

    public AudioClip[] 斬 = new AudioClip[2];
    public GameObject[] 傷害效果 = new GameObject[2];
    public GameObject[] 出血效果 = new GameObject[1];
    public GameObject[] 傷害特效 = new GameObject[2];
    /// <summary>
    /// Static, so one switch governs every instance.
    /// </summary>
    public static bool 攻擊判定V2開關 = false;//攻擊是否有效
    [SerializeField] public Transform 攻擊判定點_Target;//--檢查目標
    CharMove charmoveSc;

    public float 擊中距離;
    
    /// <summary>
    /// Checks every 0.1 seconds for an AtkPoint object by starting a fresh Start coroutine each
    /// time. Once one exists, it hands over to lateFindTarget.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameObject.FindGameObjectWithTag("AtkPoint"))
            StartCoroutine(lateFindTarget());
        else
            StartCoroutine(Start());

    }

    IEnumerator lateFindTarget()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (GameObject.FindGameObjectWithTag("AtkPoint"))
            {
                攻擊判定點_Target = GameObject.FindGameObjectWithTag("AtkPoint").transform;
                break;
            }
            else
                yield return new WaitForSeconds(0.5f);
        }
        while (true)
        {
            if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
            {
                主角_Anim = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();
                break;
            }
            else
                yield return new WaitForSeconds(0.5f);
        }

        擊中距離暫存 = 擊中距離;
        charmoveSc = 攻擊判定點_Target.GetComponentInParent<CharMove>();
        // Opens Update only after the target and animator are both found, since Update
        // dereferences both.
        locker = true;
    }

    bool locker;
    public bool 被打一次;
    float 擊中距離暫存;
    bool ThreeComboOneCall;
    bool ZComboOneCall;

    void Update()
    {
        if (locker)
        {
            float distance = Vector3.Distance(transform.position, 攻擊判定點_Target.position);
            Vector3 hitPoint = transform.position - 主角_Anim.transform.position;
            Vector3 MyForward = 主角_Anim.transform.forward;
            // A hit needs the target within reach and this object within 100 degrees of the
            // player's forward. An object directly behind the player gives 180 and fails.
            if (distance <= 擊中距離 && Vector3.Angle(hitPoint, MyForward) < 100)
            {
                // 被打一次 limits damage to one call per stay in range. It clears only when the object
                // leaves the reach or the cone.
                if(!被打一次 && 攻擊判定V2開關)
                {
                    if(主角_Anim.GetBool("被打") == false)
                    {
                        // comboState 0.4, 4, 5 and 6 never deal damage here, and neither does any
                        // value that rounds to 7, such as 6.6.
                        if(主角_Anim.GetFloat("comboState") != 0.4f && 主角_Anim.GetFloat("comboState") != 4f && 主角_Anim.GetFloat("comboState") != 5f && 主角_Anim.GetFloat("comboState") != 6f)
                        {
                            if (主角_Anim.GetFloat("comboState").ToString("0") != "7"){
                                被打一次 = true; 
                                顯示傷害();
                            }
                        }
                    }
                }
                // Reach is rescaled only while the object is in range, and only values that print
                // exactly as 0, 0.5, 1, 2, 3, 4 or 5 match a case. For example, a base reach of 2
                // becomes 3 in state 3.
                switch (主角_Anim.GetFloat("comboState").ToString())
                {
                    case "0":
                        擊中距離 = 擊中距離暫存;
                        ThreeComboOneCall = false;
                        ZComboOneCall = false;
                        break;
                    case "0.5":
                        擊中距離 = 0;
                        擊中距離 = 擊中距離暫存;
                        break;
                    case "1":
                        擊中距離 = 擊中距離暫存;
                        break;
                    case "2":
                        擊中距離 = 0;
                        擊中距離 = 擊中距離暫存 * 1.2f;
                        break;
                    case "3":
                        擊中距離 = 0;
                        擊中距離 = 擊中距離暫存 * 1.5f;
                        // ThreeComboOneCall keeps state 3 to one pair of extra hits, 0.1 and 0.3
                        // seconds later, until comboState reaches 0 or an unmatched value.
                        if(!ThreeComboOneCall)
                        {
                            ThreeComboOneCall = true;
                            StartCoroutine(追加打擊(0.1f , this.gameObject.transform));
                            StartCoroutine(追加打擊(0.3f , this.gameObject.transform));
                        }
                        break;
                    case "4":
                        擊中距離 = 擊中距離暫存 * 2.5f;
                        break;
                    case "5":
                        擊中距離 = 0;
                        擊中距離 = 擊中距離暫存 * 2;
                        break;
                    default:
                        擊中距離 = 擊中距離暫存;
                        ThreeComboOneCall = false;
                        ZComboOneCall = false;
                        break;
                }

            }
            else
            {
                被打一次 = false;
            }
        }
    }
    [SerializeField] public Animator 主角_Anim;
    public void 顯示傷害()
    {
        GetComponent<傷害顯示And怪物AI>().Cmd顯示傷害(this.gameObject);
        // Fills the follow slot only when it is empty, so the first object hit keeps it.
        if (charmoveSc.鏡頭自動跟隨相關.autoFollowTmp == null)
        {
            charmoveSc.鏡頭自動跟隨相關.autoFollowTmp = transform;
        }
    }

    public IEnumerator 追加打擊(float WaitTime, Transform AtkTag)
    {
        yield return new WaitForSeconds(WaitTime);
        // Requests damage again after WaitTime, without rechecking range or the switch.
        GetComponent<傷害顯示And怪物AI>().Cmd顯示傷害(this.gameObject);
        StopCoroutine(追加打擊(0, null));
    }

    public static bool 停頓ing;
    public AnimationCurve 時間停頓cv;
    public void 時間停頓()
    {
        // Drops time to 1 percent and lets 時間回來 raise it back along 時間停頓cv.
        Time.timeScale = 0.01f;
        StartCoroutine(時間回來());

    }

    IEnumerator 時間回來()
    {
        停頓ing = true;
        float nowCV = 0f;
        // Evaluates the curve in steps of 0.1 from 0 to about 1, then forces timeScale to 1 and
        // clears 停頓ing.
        while (nowCV <= 1f)
        {
            yield return new WaitForSeconds(0.0001f * Time.timeScale);
            Time.timeScale = 時間停頓cv.Evaluate(nowCV);
            nowCV += 0.1f;
        }
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
        停頓ing = false;
    }

    public GameObject 傷害數字;
    public bool isPass4combo;

    void UNetVersion()
    {
    }

    public override float GetNetworkSendInterval()
    {
        return 0.001f;
    }
    
    /// <summary>
    /// No state is synchronized: nothing is written and no change is reported.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer , bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader , bool initialState)
    {

    }
}
