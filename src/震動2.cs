/*
 * Jitters this object's local position around where it was in Awake. Either static switch starts
 * it, giving a short strong shake or a long weak one, and controller feedback is pulsed for the
 * same time. Update picks a new random offset every frame and eases toward it. The coroutine then
 * turns its switch off and snaps the object back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 震動2 : MonoBehaviour
{
    public static bool 晃動開關_static = false;//不拉Inspector面板的人用這個
    public static bool 晃動開關_staticlong = false;
    public float 晃動速度 = 20;
    Vector3 orgOldValue = Vector3.zero;
    Vector3 orgValue = Vector3.zero;
    Vector3 newValue = Vector3.zero;
    XboxForceFeedbacck rootFdb;
    void Awake()
    {
        orgValue = transform.localPosition;
        orgOldValue = transform.localPosition;
        newValue = transform.localPosition;
        rootFdb = GetComponent<XboxForceFeedbacck>();
    }
    /// <summary>
    /// Shared by both shakes: if both switches are on, only the first-checked coroutine starts, and
    /// the other starts once this flag is cleared.
    /// </summary>
    bool 呼叫一次 = false;
    void Update()
    {
        if (晃動開關_static)
        {
            if (!呼叫一次)
            {
                呼叫一次 = true;
                StartCoroutine(晃());
            }
            // The short shake reaches up to one unit on x and 0.66 on y either side of the rest
            // position.
            newValue.x = orgValue.x + Random.Range(-1f, 1f);
            newValue.y = orgValue.y + Random.Range(-0.66f, 0.66f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, newValue, Time.deltaTime * 晃動速度);
        }
        if (晃動開關_staticlong)
        {
            if (!呼叫一次)
            {
                呼叫一次 = true;
                StartCoroutine(晃long());
            }
            newValue.x = orgValue.x + Random.Range(-0.2f, 0.2f);
            newValue.y = orgValue.y + Random.Range(-0.15f, 0.15f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, newValue, Time.deltaTime * 晃動速度);
        }

    }
    /// <summary>
    /// 晃晃
    /// </summary>
    IEnumerator 晃()
    {
        rootFdb.SetFeedbacck(0.5f, true, true, 1);
        yield return new WaitForSeconds(0.5f);
        晃動開關_static = false;
        呼叫一次 = false;
        // Snaps back to the position saved in Awake.
        transform.localPosition = orgOldValue;
    }
    IEnumerator 晃long()
    {
        // Feedback gets the same 1.8 seconds as the wait below.
        rootFdb.SetFeedbacck(1.8f, true, true, 1);
        yield return new WaitForSeconds(1.8f);
        晃動開關_staticlong = false;
        呼叫一次 = false;
        transform.localPosition = orgOldValue;
    }
}
