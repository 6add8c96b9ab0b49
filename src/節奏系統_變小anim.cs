/*
 * A shrinking timing ring for combo clicks. Its side goes from 500 toward 100 as nowTime reaches
 * 最大長度, and a click inside the final window counts as a hit. A hit resets the comboCKWaitSc
 * countdown, sets 擊中開關, raises combo加成倍率 by 0.4 times 倍率 up to 15, and plays effects. The ring is
 * destroyed by an accepted click, a guard or roll, comboState 5 or higher, or shrinking below 110.
 * The follower from AddCharacterFollowEff mirrors its size and dies with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class 節奏系統_變小anim : MonoBehaviour {

    public float 容許值 = 50f;
    public float 最大長度 = 1f;
    public float 倍率 = 1f;
    public float Rate = 10f;
    public 節奏系統Manager rootManager;
    float nowTime;
    public bool OneCheck;
    public static float combo加成倍率 = 1f;
    float progress;
    public static bool 擊中開關;
    bool 是否擊中;
    public AudioClip 擊中;
    public GameObject Source , 擊中eff;
    public GameObject CharacterFollowEff;
    GameObject gos;
    public void AddCharacterFollowEff(Transform tr , Camera cam)
    {
        gos = Instantiate(CharacterFollowEff);
        if(GameObject.Find("GameUI"))
        {
            gos.transform.SetParent(GameObject.Find("GameUI/GamingMessage").transform);
            gos.GetComponent<FollowCamSize>().tr = tr;
            gos.GetComponent<FollowCamSize>().cam = cam;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(rootManager.主角comboAnim.GetBool("防禦") || rootManager.主角comboAnim.GetBool("翻滾ing") || rootManager.主角comboAnim.GetFloat("comboState") >= 5f)
        {
            Destroy(gameObject);
            return;
        }
        if(gos != null)
        {
            // The hit window opens once progress passes 400 − Rate − 容許值. With both at 50 that
            // threshold is 300, which is a side of 200 or less. Inside the window, the follower
            // turns yellow and stops mirroring the ring's size.
            if (progress > 400f - Rate - 容許值 && GetComponent<Image>().color != Color.yellow)
            {
                gos.GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                gos.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta;
            }
        }

        // A side below 110 is reached at about 97.5 percent of 最大長度.
        if(GetComponent<RectTransform>().sizeDelta.x < 110f)
        {
            Destroy(gameObject);
        }

        if(progress > 400f - Rate - 容許值)
        {
            // Inside the window, the ring keeps shrinking only while comboClickWaitTime is zero,
            // so it holds its size during the click wait.
            if(rootManager.主角comboAnim.GetFloat("comboClickWaitTime") <= 0)
            {
                progress = 400f * (nowTime/最大長度) ;
                nowTime+=Time.deltaTime;
                GetComponent<RectTransform>().sizeDelta = new Vector2 (500 - progress,500 - progress);
            }
        }
        else
        {
            progress = 400f * (nowTime/最大長度) ;
            nowTime+=Time.deltaTime;
            GetComponent<RectTransform>().sizeDelta = new Vector2 (500 - progress,500 - progress);
        }

        if(Input.GetMouseButtonDown(0) || Input.GetButtonDown("Joy X"))
        {
            // A click is accepted only once, and only while comboClickWaitTime is above 0.1.
            if(!OneCheck && rootManager.主角comboAnim.GetFloat("comboClickWaitTime") > 0.1f)
            {
                if(progress > 400f - Rate - 容許值)
                {
                    comboCKWaitSc.reset = true;
                    rootManager.主角comboAnim.SetFloat("comboClickWaitTime",0);
                    擊中開關 = true;
                    是否擊中 = true;
                    // For example, 倍率 3 adds 1.2, and the sum is capped at 15 below.
                    combo加成倍率 += 0.4f * 倍率;
                    Call擊中eff(new Color(0,0,0,0));
                    Play擊中();
                }            
                else
                {
                    comboCKWaitSc.reset = true;
                    rootManager.主角comboAnim.SetFloat("comboClickWaitTime",0);
                    擊中開關 = false;
                }
                if(combo加成倍率 > 15f)
                {
                    combo加成倍率 = 15f;
                }
                OneCheck = true;
                Destroy(gameObject);
            }     
        }
    }

    /// <summary>
    /// Removes the follower, and a ring that ends without a hit still spawns the effect.
    /// </summary>
    void OnDestroy()
    {
        Destroy(gos);
        if(!是否擊中)
        {
            Call擊中eff(new Color(0,0,0,0));
        }
    }

    void Call擊中eff(Color color)
    {
        GameObject go = Instantiate(擊中eff);
        if(GameObject.Find("GameUI/節奏系統相關/擊打判定動畫點"))
        {
            go.transform.SetParent(GameObject.Find("GameUI/節奏系統相關/擊打判定動畫點").transform);
        }

        go.GetComponent<RectTransform>().localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().localScale = Vector3.one;
        go.GetComponent<Image>().color = color;
    }

    void Play擊中()
    {
        GameObject go = Instantiate(Source);
        rootManager.succPar.Play();
        // Pitch rises with the combo state: comboState 2 gives a pitch of 1.1.
        go.GetComponent<AudioSource>().pitch = rootManager.主角comboAnim.GetFloat("comboState") * 0.3f + 0.5f;
        go.GetComponent<AudioSource>().clip = 擊中;
    }
}
