using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

/// <summary>
/// Monster side of combat and AI: takes player hits off 怪物HP, relays the AI Animator (child 0)
/// parameters to every peer, and moves or turns the monster for the state scripts.
/// Writes made on the host go to every peer by RPC; elsewhere they apply locally.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class 傷害顯示And怪物AI : NetworkBehaviour {

    // Player skill-2 charge level, 1..4 (呼叫Skill2_TimerCounter).
    public static int Skill2_集氣 = 1;

    // Damage of one hit before the rhythm bonus (節奏系統_變小anim.combo加成倍率).
    public float 基礎傷害 = 100;

    Animator anim;
    NavMeshAgent nav;
    bool 戰鬥中;

    void Awake() {
        anim = transform.GetChild(0).GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
    }

    #region 傷害
    public void Cmd顯示傷害(GameObject 目標) {
        float 傷害 = 基礎傷害 * 節奏系統_變小anim.combo加成倍率;
        if (isServer) {
            Rpc顯示傷害(目標, 傷害);
        } else {
            扣血(目標, 傷害);
        }
    }
    [ClientRpc]
    void Rpc顯示傷害(GameObject 目標, float 傷害) {
        扣血(目標, 傷害);
    }

    void 扣血(GameObject 目標, float 傷害) {
        怪物HP hp = 目標.GetComponent<怪物HP>();
        // A dead monster takes no more hits.
        if (hp.HpValue <= 0)
            return;

        hp.HpValue -= 傷害;

        // The host shows the damage above the monster on every peer.
        GameObject 傷害數字 = 目標.GetComponent<攻擊判定Ver2>().傷害數字;
        if (isServer && 傷害數字 != null) {
            GameObject 數字 = Instantiate(傷害數字, 目標.transform.position + Vector3.up * 2, Quaternion.identity) as GameObject;
            數字.GetComponent<數字特效>().數字 = Mathf.RoundToInt(傷害);
            NetworkServer.Spawn(數字);
        }

        // The battle music plays while any hit monster is still alive.
        if (!戰鬥中) {
            戰鬥中 = true;
            MajorityBattleBGMCtrl.counterBeHitMonSterCount++;
        }
        if (hp.HpValue <= 0 && 戰鬥中) {
            戰鬥中 = false;
            MajorityBattleBGMCtrl.counterBeHitMonSterCount--;
        }
    }
    #endregion

    #region Animator 參數
    public void SetBool(string name, bool value) {
        if (isServer) {
            RpcSetBool(name, value);
        } else {
            anim.SetBool(name, value);
        }
    }
    [ClientRpc]
    void RpcSetBool(string name, bool value) {
        anim.SetBool(name, value);
    }

    public void SetFloat(string name, float value) {
        if (isServer) {
            RpcSetFloat(name, value);
        } else {
            anim.SetFloat(name, value);
        }
    }
    [ClientRpc]
    void RpcSetFloat(string name, float value) {
        anim.SetFloat(name, value);
    }

    public void SetInt(string name, int value) {
        if (isServer) {
            RpcSetInt(name, value);
        } else {
            anim.SetInteger(name, value);
        }
    }
    [ClientRpc]
    void RpcSetInt(string name, int value) {
        anim.SetInteger(name, value);
    }

    public void SetTrigger(string name, float startlate = 0) {
        if (isServer) {
            RpcSetTrigger(name, startlate);
        } else {
            StartCoroutine(lateSetTrigger(name, startlate));
        }
    }
    [ClientRpc]
    void RpcSetTrigger(string name, float startlate) {
        StartCoroutine(lateSetTrigger(name, startlate));
    }
    IEnumerator lateSetTrigger(string name, float startlate) {
        if (startlate > 0) {
            yield return new WaitForSeconds(startlate);
        }
        anim.SetTrigger(name);
    }
    #endregion

    #region 移動
    /// <summary>
    /// Charges along the monster's forward at speed for time seconds.
    /// </summary>
    public IEnumerator 前進(float speed, float time) {
        float t = 0;
        while (t < time) {
            移動(transform.forward * speed * Time.deltaTime);
            t += Time.deltaTime;
            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// Moves along the direction to the nearest player (turned by up to 90 degrees either way at
    /// random unless dontRandomFwd) at speed for time seconds; a negative speed backs away.
    /// </summary>
    public IEnumerator 閃躲(float speed, float time, bool dontRandomFwd) {
        Transform 目標 = 最近主角();
        if (目標 == null)
            yield break;

        Vector3 dir = 主角方向(目標);
        if (!dontRandomFwd) {
            dir = Quaternion.Euler(0, Random.Range(-90f, 90f), 0) * dir;
        }
        float t = 0;
        while (t < time) {
            移動(dir * speed * Time.deltaTime);
            t += Time.deltaTime;
            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// After startTime, turns the monster to face the nearest player over time seconds.
    /// </summary>
    public IEnumerator 轉身開關(float startTime, float time) {
        yield return new WaitForSeconds(startTime);
        Transform 目標 = 最近主角();
        if (目標 == null)
            yield break;

        Vector3 起始 = transform.forward;
        float t = 0;
        while (t < time) {
            t += Time.deltaTime;
            transform.forward = Vector3.Slerp(起始, 主角方向(目標), t / time);
            yield return new WaitForSeconds(0);
        }
        transform.forward = 主角方向(目標);
    }

    void 移動(Vector3 offset) {
        if (nav.enabled) {
            nav.Move(offset);
        } else {
            transform.position += offset;
        }
    }

    // The nearest player's CharMove (the moving part of the player), or null while none is active.
    Transform 最近主角() {
        Transform 目標 = null;
        float 最近 = float.MaxValue;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player")) {
            CharMove c = go.GetComponentInChildren<CharMove>();
            if (c == null)
                continue;
            float d = Vector3.Distance(transform.position, c.transform.position);
            if (d < 最近) {
                最近 = d;
                目標 = c.transform;
            }
        }
        return 目標;
    }

    Vector3 主角方向(Transform 目標) {
        Vector3 dir = 目標.position - transform.position;
        dir.y = 0;
        return dir.normalized;
    }
    #endregion
}
