/*
 * Server-side skill helper for the boss, called from state machine behaviours. Spawn惡鯊 plays
 * effects and spawns network prefabs 20 and 21 at the first two spawn points. Set角發亮 fires a horn
 * animator trigger, then "End". Spawn閃電 drops prefab 23 above every player in rounds, and the
 * number of rounds grows as HP falls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class 惡鯊_BOSSNetTool : NetworkBehaviour {

    public 惡鯊頭目skillAbouts 惡鯊頭目skillAbout;
    [System.Serializable]
    public struct 惡鯊頭目skillAbouts {
        public Animator 角;
        [SerializeField]
        public Transform[] spawnPoints;
    }

    void Start() {
	
	}
	

	void Update() {
	
	}

    //給狀態機使用
    public void Spawn惡鯊(float Effectlate, float spawnlate) {
        if (!isServer)
            return;

        StartCoroutine(Spawn惡鯊late(Effectlate, spawnlate));
    }

    IEnumerator Spawn惡鯊late(float Effectlate, float spawnlate) {
        Call_特效池.sc.PlayEff(3, transform.position, Quaternion.Euler(new Vector3(-90, 0f, 0f)), 0f, 2f, new Color[] { });

        int rd = Random.Range(0, 100) % 惡鯊頭目skillAbout.spawnPoints.Length;
        // Only spawnPoints 0 and 1 are used, so at least two are needed.
        Vector3 pos1 = 惡鯊頭目skillAbout.spawnPoints[0].position;

        if (rd + 1 == 惡鯊頭目skillAbout.spawnPoints.Length) {
            rd = 0;
        }

        Vector3 pos2 = 惡鯊頭目skillAbout.spawnPoints[1].position;
        Quaternion rot = transform.rotation;

        // With the defaults from 惡鯊_召喚withAnim (0.5, 0.4167): effect 3 plays at 0 s, pos1 at 0.5
        // s, pos2 at 0.7 s, prefab 20 at about 1.12 s, prefab 21 at about 1.32 s.
        yield return new WaitForSeconds(Effectlate);
        Call_特效池.sc.PlayEff(2, pos1, Quaternion.Euler(new Vector3(-90, 0f, 0f)), 0f, 2f, new Color[] { });

        yield return new WaitForSeconds(0.2f);

        Call_特效池.sc.PlayEff(2, pos2, Quaternion.Euler(new Vector3(-90, 0f, 0f)), 0f, 2f, new Color[] { });

        yield return new WaitForSeconds(spawnlate);

        NetWorkPrefabSpawnManager.sc.SpawnObj(20, pos1, rot, spawnlate);

        yield return new WaitForSeconds(0.2f);

        NetWorkPrefabSpawnManager.sc.SpawnObj(21, pos2, rot, spawnlate);
    }

    //角發亮最為施放技能前的提示 stratlate 開始角發亮的延遲值, equalTime 整個角閃爍所要經過的時間(包含FadeIn 與 FadeOut)
    public void Set角發亮(string triggerStr, float startlate, float equalTime) {
        StartCoroutine(Set角發亮late(triggerStr, startlate, equalTime));
    }

    IEnumerator Set角發亮late(string triggerStr, float startlate, float equalTime) {
        yield return new WaitForSeconds(startlate);
        // The "End" trigger fires equalTime seconds after triggerStr.
        惡鯊頭目skillAbout.角.SetTrigger(triggerStr);
        yield return new WaitForSeconds(equalTime);
        惡鯊頭目skillAbout.角.SetTrigger("End");
    }

    public void Spawn閃電() {
        if (!isServer)
            return;

        StartCoroutine(spawn閃電());
    }

    IEnumerator spawn閃電() {
        // The HP bar's fill is the HP ratio used to scale the attack.
        float nowhpRate = GetComponent<怪物HP>().HpImage.fillAmount;

        // Example: 0.45 fails the 0.2 test but passes 0.5, so there are 3 rounds; anything above
        // 0.7 gives 1.
        int spawnCount = nowhpRate <= 0.2f ? 4 : 
                         nowhpRate <= 0.5f ? 3 :
                         nowhpRate <= 0.7f ? 2 :  
                         nowhpRate <= 1f ? 1 : 1;
        while (spawnCount > 0) {
            yield return new WaitForSeconds(0);
            // Players are looked up again each round, so joins and leaves count. With two players
            // and 3 rounds this makes 6 strikes, each 4 units above the CharMove child and 0.3 s
            // apart.
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
            Vector3[] pos = new Vector3[gos.Length];
            for (int a = 0; a < pos.Length; a++) {
                pos[a] = gos[a].GetComponentInChildren<CharMove>().transform.position; 
                NetWorkPrefabSpawnManager.sc.SpawnObj(23, pos[a] + new Vector3(0, 4, 0) , Quaternion.identity, 0);
                yield return new WaitForSeconds(0.3f);
            }
            spawnCount--;
            yield return new WaitForSeconds(0.3f);
        }
    }
}
