/*
 * Toggles a pause state and keeps four static monster counts current. Awake publishes the instance
 * in sc and loads the cursor textures, and Start launches a coroutine that refreshes the counts
 * every 0.8 s. Each frame, Cancel flips 遊戲初始化.Pusing, swaps the exit panel and cursor, and halts
 * the character; the cursor lock then follows that flag. UPHPValue separately plays a particle at
 * every player and refills the local player's HP bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using XInputDotNetPure;

public class GameStartSetting : MonoBehaviour {

    public static GameStartSetting sc;
    int Exitnav;
    /// <summary>
    /// Indexed by Exitnav, so the 鼠標 folder must yield at least two textures.
    /// </summary>
    Texture2D[] cursorArr;
    CursorCtrl cuCtrl;
    public static int MonSterCount_1_Count, MonSterCount_2_Count, MonSterCount_3_Count, MonSterCount_4_Count;
    
	void Awake () {
        sc = this;
        cursorArr = Resources.LoadAll<Texture2D>("鼠標");
        cuCtrl = FindObjectOfType<CursorCtrl>();
    }
	void Start () {
        Exitnav = 0;
        StartCoroutine(lachCounter());
	}
	void Update () {
        // Toggles only while a PlayerAnimator-tagged object exists and 調查君Sc.調查君ing is false.
        // Starting from Exitnav 0, the panel sits at its base spot, cursor 0 is shown, and Exitnav
        // and Pusing become 1 and true. The next press adds (10000, 10000) to move the panel off
        // screen, shows cursor 1 and clears the pause.
        if (Input.GetButtonDown("Cancel") && GameObject.FindGameObjectWithTag("PlayerAnimator") && !調查君Sc.調查君ing)
        {
            GameObject.Find("GameUI/離開").transform.localPosition = new Vector3(-652.59f, 401.91f, 0) + Exitnav * new Vector3(10000,10000,0);
            Cursor.SetCursor(cursorArr[Exitnav], Vector2.zero, CursorMode.Auto);
            Exitnav = Exitnav == 1 ? 0 : 1;
            遊戲初始化.Pusing = Exitnav == 1 ? true : false;
            cuCtrl.enabled = 遊戲初始化.Pusing;

            // Clears the character's direction, Moving flag and 速度 float on every toggle, whether
            // pausing or resuming.
            FindObjectOfType<CharMove>().dir = Vector3.zero;
            FindObjectOfType<CharMove>().Moving = false; 
            FindObjectOfType<主角_Animator>().主角_Anim.SetFloat("速度", 0);
        }
        // Lock state is written only when it differs: free while paused, locked otherwise.
        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
        {
            if (遊戲初始化.Pusing)
            {
                if (Cursor.lockState != CursorLockMode.None)
                {
                    Cursor.lockState = CursorLockMode.None;
                }
            }
            else
            {
                if (Cursor.lockState != CursorLockMode.Locked)
                {
                    Cursor.lockState = CursorLockMode.Locked;
                }
            }
        }
	}

    IEnumerator lachCounter()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.8f);
            ReNewMonSterCount();
            // Prints the four counts joined by colons, only when some region holds a tagged
            // object.
            if (MonSterCount_1_Count + MonSterCount_2_Count + MonSterCount_3_Count + MonSterCount_4_Count > 0)
            {
                print(string.Concat(MonSterCount_1_Count, ":", MonSterCount_2_Count, ":", MonSterCount_3_Count, ":", MonSterCount_4_Count));
            }
        }
    }

    /// <summary>
    /// Static, so it works without an instance. Each count is the number of active objects carrying
    /// that region's tag, written only when it changed.
    /// </summary>
    public static void ReNewMonSterCount()
    {
        if (MonSterCount_1_Count != GameObject.FindGameObjectsWithTag("MonSterCount_1_開始地區").Length)
        {
            MonSterCount_1_Count = GameObject.FindGameObjectsWithTag("MonSterCount_1_開始地區").Length;
        }
        if (MonSterCount_2_Count != GameObject.FindGameObjectsWithTag("MonSterCount_2_懸崖地區").Length)
        {
            MonSterCount_2_Count = GameObject.FindGameObjectsWithTag("MonSterCount_2_懸崖地區").Length;
        }
        if (MonSterCount_3_Count != GameObject.FindGameObjectsWithTag("MonSterCount_3_停車廠區域").Length)
        {
            MonSterCount_3_Count = GameObject.FindGameObjectsWithTag("MonSterCount_3_停車廠區域").Length;
        }
        if (MonSterCount_4_Count != GameObject.FindGameObjectsWithTag("MonSterCount_4_廣場區域").Length)
        {
            MonSterCount_4_Count = GameObject.FindGameObjectsWithTag("MonSterCount_4_廣場區域").Length;
        }
    }

    IEnumerator Clear()
    {
        yield return new WaitForSeconds(2);
        Resources.UnloadUnusedAssets();
    }

    public void UPHPValue()
    {
        GameObject[] P = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < P.Length; i++)
        {
            CharMove c = P[i].GetComponentInChildren<CharMove>();
            GameObject tmp = Instantiate(Call_特效池.sc.ParticleArray[1], c.transform.position + new Vector3(0, -1, 0), Quaternion.Euler(new Vector3(-90, 0, 0))) as GameObject;
            tmp.GetComponent<ParticleSystem>().Play();
            Destroy(tmp, 2);

            // Only the PlayerTarget-tagged object gets its bar refilled. The HP image is found two
            // parents above Mp, at HP About/HP.
            if (c.gameObject.tag == "PlayerTarget")
            {
                Transform T = c.主角_Anim.GetComponent<主角_Animator>().Mp.transform;
                Image I = T.transform.parent.parent.FindChild("HP About/HP").GetComponent<Image>();
                I.fillAmount = 1;
            }

        }
    }
}
