/*
 * Shakes this object around a FollowTransform target while either shake switch is on. LateUpdate
 * starts 晃晃 once per shake. Then, every frame, it picks a random position on each enabled axis
 * and, after the start delay, eases the object toward it. The statics let other code start a shake
 * and set its delay, duration, axes and custom amplitude. 晃晃 handles timing and controller
 * feedback and resets those statics when the shake ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class 震動 : MonoBehaviour
{
    public static Vector3 自訂幅度range = Vector3.one;
    /// <summary>
    /// Last instance to run Awake.
    /// </summary>
    public static 震動 sc;
    public static bool 自訂幅度 = false;//要使用自訂幅度之於該值
    public Vector3 offsertSet = Vector3.zero;
    public static bool 晃動開關_static = false;//不拉Inspector面板的人用這個
    public bool 晃動開關_public = false;//拉Inspector面板的人用這個
    public static bool X軸_晃動 = true;
    public static bool Y軸_晃動 = true;
    public static bool Z軸_晃動 = true;
    public float 晃動速度 = 20;
    public float X_range = 0.2f;
    public float Y_range = 0.2f;
    public float Z_range = 0.2f;
    public float X_basic = 0.2f;
    public float Y_basic = 0.2f;
    public float Z_basic = 0.2f;
    [HideInInspector] public Vector3 orgValue = Vector3.zero;
    [HideInInspector] public Vector3 newValue = Vector3.zero;
    public static float 開始延遲 = 0;
    public static float 晃動時間 = 0;
    /// <summary>
    /// Found on this object or a parent in Awake; 晃晃 calls it.
    /// </summary>
    XboxForceFeedbacck rootFdb;
    void Awake()
    {
        sc = this;
        updatevalue();
        rootFdb = GetComponentInParent<XboxForceFeedbacck>();
    }
    public void updatevalue()
    {
        orgValue = transform.position + offsertSet;
        newValue = transform.position + offsertSet;
    }
    void Update()
    {

    }
    bool 呼叫一次 = false;
    bool 晃晃中 = false;
    void LateUpdate()
    {
        if (晃動開關_static || 晃動開關_public)
        {
            if (!呼叫一次)
            {
                呼叫一次 = true;
                orgValue = transform.position + offsertSet;
                newValue = transform.position + offsertSet;
                // Delay and duration are read from the statics only at this moment, so later
                // changes do not affect a running shake.
                StartCoroutine(晃晃(開始延遲, 晃動時間));
            }
            // Rebased on the target every frame, so the shake follows the target as it moves.
            orgValue = GetComponent<FollowTransform>().target.position + offsertSet;
            if (!自訂幅度)
            {
                if (X軸_晃動)
                {
                    // Offsets lie between basic and basic plus range, so they push one way only;
                    // with 0.2 and 0.2, x ends 0.2 to 0.4 above the target.
                    newValue.x = orgValue.x + Random.Range(X_basic, X_basic + X_range);
                }
                if (Y軸_晃動)
                {
                    newValue.y = orgValue.y + Random.Range(Y_basic, Y_basic + Y_range);
                }
                if (Z軸_晃動)
                {
                    newValue.z = orgValue.z + Random.Range(Z_basic, Z_basic + Z_range);
                }
            }
            else
            {
                if (X軸_晃動)
                {
                    newValue.x = orgValue.x + Random.Range(0, 自訂幅度range.x);
                }
                if (Y軸_晃動)
                {
                    newValue.y = orgValue.y + Random.Range(0, 自訂幅度range.y);
                }
                if (Z軸_晃動)
                {
                    newValue.z = orgValue.z + Random.Range(0, 自訂幅度range.z);
                }
            }
            if (晃晃中)
            {
                // With 晃動速度 20 at 60 fps the object closes about a third of the gap each frame.
                transform.position = Vector3.Lerp(transform.position, newValue, Time.deltaTime * 晃動速度);
            }

        }
    }
    /// <summary>
    /// 晃晃一會兒
    /// </summary>
    IEnumerator 晃晃(float delay, float time)
    {
        if (GetComponent<FollowTransform>())
        {
            GetComponent<FollowTransform>().跟隨緊密度 = 8;
        }
        orgValue = transform.position + offsertSet;
        newValue = transform.position + offsertSet;
        yield return new WaitForSeconds(delay);
        晃晃中 = true;
        // Feedback runs slightly shorter than the shake: a 2.2 second shake gives 2 seconds.
        rootFdb.SetFeedbacck(time / 1.1f, true, true, 2);
        yield return new WaitForSeconds(time);
        晃晃中 = false;
        晃動開關_static = false;
        晃動開關_public = false;
        // All axis flags end false, so a later shake moves no axis unless they are set true again.
        X軸_晃動 = false;
        Y軸_晃動 = false;
        Z軸_晃動 = false;
        呼叫一次 = false;
        自訂幅度 = false;
        // The offset is reset to one unit up rather than to its earlier value.
        offsertSet = new Vector3(0, 1, 0);
        newValue = orgValue;
        if (GetComponent<FollowTransform>())
        {
            GetComponent<FollowTransform>().跟隨緊密度 = 5;
        }
    }
}
