/*
 * Every 0.4 s, switches a monster's AI, HP, attack, sound, UI lerp, optional sync components, all
 * child renderers and every MonoBehaviour under childs on or off together. The wanted state,
 * isAnimatorSync, comes from the GameStartSetting monster count of the area before this one. It is
 * true once that count reaches zero. Objects tagged 怪物_惡鯊 never run the check and keep whatever
 * state they have.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class FPS優化_啟動區域化 : MonoBehaviour {

    public bool isAnimatorSync = true;
    [SerializeField]
    public GameObject[] childs = new GameObject[0];
    // Use this for initialization
    void Awake()
    {
        isAnimatorSync = true;
        StartCoroutine(Check());
    }
	void Start () {
        
	}

    IEnumerator Check()
    {
        // yield break ends the coroutine for good, because the rescheduling call at the end is
        // never reached.
        if (transform.tag == "怪物_惡鯊") yield break;

        // Each area tag reads the previous area's counter. For example, area 2 wakes only once
        // MonSterCount_1_Count is 0. Other tags leave isAnimatorSync at the true set in Awake.
        if (GetComponent<GameSetAbleTag>().strTag == "MonSterCount_2_懸崖地區")
        {
            isAnimatorSync = GameStartSetting.MonSterCount_1_Count == 0 ? true : false;
        }
        if (GetComponent<GameSetAbleTag>().strTag == "MonSterCount_3_停車廠區域")
        {
            isAnimatorSync = GameStartSetting.MonSterCount_2_Count == 0 ? true : false;
        }
        if (GetComponent<GameSetAbleTag>().strTag == "MonSterCount_4_廣場區域")
        {
            isAnimatorSync = GameStartSetting.MonSterCount_3_Count == 0 ? true : false;
        }
        
        // The AI component's enabled flag serves as the marker for the current state, so the bulk
        // toggle runs only when the wanted state differs from it. NetworkAnimator is switched off
        // in both directions.
        if (GetComponent<傷害顯示And怪物AI>().enabled != isAnimatorSync)
        {
            GetComponent<NetworkAnimator>().enabled = false;
            GetComponent<傷害顯示And怪物AI>().enabled =
            GetComponent<怪物HP>().enabled =
            GetComponent<攻擊判定Ver2>().enabled =
            GetComponent<SoundAndMusicManager>().enabled =
            GetComponentInChildren<UI_ImageChangeLerp>().enabled = isAnimatorSync;
            // Both sync components are optional; HasComponent keeps a missing one from throwing.
            if (gameObject.HasComponent<MonSter_Sync_Position>()) GetComponent<MonSter_Sync_Position>().enabled = isAnimatorSync;
            if (gameObject.HasComponent<MonSter_Sync_Roation>()) GetComponent<MonSter_Sync_Roation>().enabled = isAnimatorSync;
            foreach (var ren in GetComponentsInChildren<Renderer>()) ren.enabled = isAnimatorSync;
            for (int c = 0; c < childs.Length; c++)
            {
                foreach (var mo in childs[c].GetComponentsInChildren<MonoBehaviour>())
                    mo.enabled = isAnimatorSync;
            }

        }


        // The check repeats by starting a fresh coroutine rather than by looping.
        yield return new WaitForSeconds(.4f);
        StartCoroutine(Check());
    }
}
