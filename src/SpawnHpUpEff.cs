/*
 * Spawns on the server, waits for at least two 惡鯊登場設定 objects, picks one as target, then glides
 * toward it each frame. Only entries without a 惡鯊_BOSSNetTool are candidates, and the lower-HP one
 * is chosen while under 8000. On arrival, the server plays effect 4 at the target, calls 回復HP on
 * it and destroys this object on every client. If the target disappears after being acquired, the
 * object is destroyed the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class SpawnHpUpEff : NetworkBehaviour {

    public Transform target;
    float lerpSpeed = 0.5f;

    public List<惡鯊登場設定> 惡登;

    IEnumerator Start() {

        if (!isServer) {
            yield break;
        }

        // WaitForSeconds(0) re-checks about once a frame until two or more exist.
        while (GameObject.FindObjectsOfType<惡鯊登場設定>().Length < 2)
            yield return new WaitForSeconds(0);
         
        foreach (var s in GameObject.FindObjectsOfType<惡鯊登場設定>())
        {
            if (!s.GetComponent<惡鯊_BOSSNetTool>())
            {
                惡登.Add(s);
            }
        }

        yield return new WaitForSeconds(1);


        if (惡登.Count > 1)
        {
            // Example: HP 9000 and 6000 gives the second, since 6000 < 8000; 6000 and 9000 gives
            // the first; equal HP, or a lower HP of 8000 or more, falls through to a random pick.
            if (惡登[0].GetComponent<怪物HP>().HpValue > 惡登[1].GetComponent<怪物HP>().HpValue && 惡登[1].GetComponent<怪物HP>().HpValue < 8000)
            {
                target = 惡登[1].transform;
            }
            else if (惡登[0].GetComponent<怪物HP>().HpValue < 惡登[1].GetComponent<怪物HP>().HpValue && 惡登[0].GetComponent<怪物HP>().HpValue < 8000)
            {
                target = 惡登[0].transform;
            }else
            {
                target = 惡登[UnityEngine.Random.Range(0, 100) % 惡登.Count].transform;
            }
        }else
        {
            target = 惡登[0].transform;
        }
    }

    bool targetAcquired;
    /// <summary>
    /// targetAcquired keeps Update idle until a target is first set; after that, losing the target
    /// means destruction.
    /// </summary>
    void Update() {
        if (!targetAcquired)
        {
            if (!target)
                return;
            targetAcquired = true;
        }
        if (!!target)
        {
            // lerpSpeed grows by deltaTime each frame, so the approach speeds up the longer it
            // flies.
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * lerpSpeed * 2);

            lerpSpeed += Time.deltaTime;

            // Within 0.4 units OnEnter is called on every frame until the destroy arrives.
            if (Vector3.Distance(transform.position, target.position) <= 0.4f) {
                OnEnter(this.target);
            }
        }else{
            DestoryTogether();
        }
    }

    void OnEnter(Transform co) {
        if (!isServer)
            return;

        Call_特效池.sc.PlayEff(4, co.transform.position, Quaternion.Euler(new Vector3(-90, 0f, 0f)), 0f, 2f, new Color[0]);
        co.GetComponent<惡鯊登場設定>().回復HP();
        DestoryTogether();
    }

    void DestoryTogether() {
        // The Command reaches the server, whose ClientRpc then destroys the object on each client.
        CmdDestoryTogether();
    }


    #region Destory
    [Command]
    void CmdDestoryTogether() {
        RpcDestoryTogether();
    }
    [ClientRpc]
    void RpcDestoryTogether() {
        Destroy(gameObject);
    }
    #endregion
}
