/*
 * Blocks the way with a warning message until area 4's monster count settles, then disables its
 * colliders, runs a camera and dialogue sequence through 劇情Manager and destroys itself. 廣場前 waits
 * for the count to rise above 1 and fall back to 1; 廣場後 also waits for the 惡鯊_BOSSNetTool object
 * to disappear and the count to reach 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 廣場前障蔽 : MonoBehaviour
{
    public 廣場type 廣場types;
    // Use this for initialization
    void Start()
    {
        // Any other 廣場types value starts no coroutine, so the barrier stays.
        if (廣場types == 廣場type.廣場前)
        {
            StartCoroutine(startDestroy());
        }
        else if (廣場types == 廣場type.廣場後)
        {
            StartCoroutine(startDestroy2());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 觸發劇情
    /// </summary>
    /// <param name="co"></param>
    void OnTriggerEnter(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).transform.GetChild(0).tag == "PlayerAnimator")
        {
            co.GetComponentInParent<遊戲初始化>().PlayMessage("請清除這之前的怪物後才能繼續前進！");
        }
    }

    bool onetrue;
    IEnumerator startDestroy()
    {
        // Waits for the count to climb above 1 first, so a count still at 0 or 1 before the area
        // fills is not taken as cleared; WaitForSeconds(0) resumes on a later frame.
        while (GameStartSetting.MonSterCount_4_Count <= 1)
        {
            yield return new WaitForSeconds(0f);
        }

        while (GameStartSetting.MonSterCount_4_Count > 1)
        {
            yield return new WaitForSeconds(0f);
        }

        // Colliders go off before the cutscene so the warning stops while the scene plays.
        foreach (Collider co in GetComponents<Collider>())
        {
            co.enabled = false;
        }

        惡鯊_BOSSNetTool ab = FindObjectOfType<惡鯊_BOSSNetTool>();


        劇情Manager.sc.Set運鏡點Info(2, true, false);
        劇情Manager.sc.Set運鏡點InfoAnim(2, 2);
        yield return new WaitForSeconds(0.8f);
        劇情Manager.sc.Set運鏡點Info(2, true, true);
        yield return new WaitForSeconds(2f);

        劇情Manager.sc.設定臉圖("人物/女角色_0");

        // Turns off the child particle system's emission before the dialogue.
        var pem = GetComponentInChildren<ParticleSystem>().emission;
        pem.enabled = false;

        // The line runs as its own coroutine; polling 打字ing every 0.5 s holds this sequence until
        // typing ends.
        StartCoroutine(劇情Manager.sc.打字系統單行(5, 2, 20));

        while (劇情Manager.sc.打字ing)
        {
            yield return new WaitForSeconds(0.5f);
        }

        劇情Manager.sc.設定臉圖();

        劇情Manager.sc.Set運鏡點InfoAnim(2, 1);
        yield return new WaitForSeconds(3.5f);
        ab.GetComponent<傷害顯示And怪物AI>().SetTrigger("吼叫");
        yield return new WaitForSeconds(2f);


        劇情Manager.sc.設定臉圖("人物/女角色_0");
        StartCoroutine(劇情Manager.sc.打字系統單行(5, 3, 20));
        while (劇情Manager.sc.打字ing)
        {
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.8f);
        劇情Manager.sc.設定臉圖();
        
        劇情Manager.sc.Set運鏡點Info(2, false, false);
        Destroy(gameObject);
    }


    IEnumerator startDestroy2()
    {
        while (GameStartSetting.MonSterCount_4_Count <= 1)
        {
            yield return new WaitForSeconds(0f);
        }

        // Found once the count rises above 1; Unity's null check on a destroyed object compares
        // equal to null, which ends the next loop.
        惡鯊_BOSSNetTool ab = FindObjectOfType<惡鯊_BOSSNetTool>();

        while (ab != null)
        {
            yield return new WaitForSeconds(0f);
        }
        while (GameStartSetting.MonSterCount_4_Count > 0)
        {
            yield return new WaitForSeconds(0f);
        }


        foreach (Collider co in GetComponents<Collider>())
        {
            co.enabled = false;
        }


        劇情Manager.sc.Set運鏡點Info(2, true, false);
        劇情Manager.sc.Set運鏡點InfoAnim(2, 3);
        yield return new WaitForSeconds(0.8f);
        劇情Manager.sc.Set運鏡點Info(2, true, true);
        yield return new WaitForSeconds(2.5f);

        劇情Manager.sc.設定臉圖("人物/女角色_0");

        var pem = GetComponentInChildren<ParticleSystem>().emission;
        pem.enabled = false;
        StartCoroutine(劇情Manager.sc.打字系統單行(5, 4, 20));

        while (劇情Manager.sc.打字ing)
        {
            yield return new WaitForSeconds(0.5f);
        }

        劇情Manager.sc.設定臉圖();

        劇情Manager.sc.Set運鏡點Info(2, false, false);

        Destroy(gameObject);
    }
}
