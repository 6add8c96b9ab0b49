using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public class BOSS登場 : NetworkBehaviour
{
    public static BOSS登場 sc;
    // Use this for initialization
    [SerializeField]
    Animator rootAnim,childAnim;
    void Awake()
    {
        sc = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 父層觸發
    /// </summary>
    public void Go()
    {
        // Only the server runs the cutscene; clients get the animation through the RPC.
        if (isServer)
        {
            StartCoroutine(StartBOSS劇情());
        }
    }
    IEnumerator StartBOSS劇情()
    {
        yield return new WaitForSeconds(0);
        劇情Manager.sc.Set運鏡點Info(3, true, true);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(3);
        劇情Manager.sc.Set運鏡點InfoAnim(3, 0);
        // The server tells every client to play the entrance animation.
        Rpcdosome();
    }

    [Command]
    void Cmddosome()
    {
        Rpcdosome();
    }

    [ClientRpc]
    void Rpcdosome()
    {
        StartCoroutine(dosome());
    }

    IEnumerator dosome()
    {
        rootAnim.enabled = true;
        childAnim.SetTrigger("登場");
        // The first animation step waits about 2.717 s, then the state moves to 1, and 2 s later
        // to 2.
        yield return new WaitForSeconds(2.7166667f);
        childAnim.SetInteger("登場State", 1);
        yield return new WaitForSeconds(2);
        childAnim.SetInteger("登場State", 2);
    }
}
