/*
 * Syncs health and mana bar fills. Every FixedUpdate, the local player's copy sends its Hp and Mp
 * fill amounts to the server, which stores them in two SyncVars. Other copies of that player copy
 * those SyncVars into their own bars. Start finds the scene HUD images by tag. The class also
 * relays trail toggles and delayed effect spawns through Command/ClientRpc pairs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class Player_Sync_Value : NetworkBehaviour
{
    #region 各種UI
    [SerializeField]
    public Image Hp;
    [SerializeField]
    public Image Mp;
    Image PlayerUpHP;
    Image PlayerDownHP;
    Image PlayerDownMP;
    #endregion
    #region 血魔同步
    /// <summary>
    /// Only the server writes these, through the command below. syncEnb1 holds the local player's
    /// Hp fill and syncEnb2 its Mp fill.
    /// </summary>
    [SyncVar]
    float syncEnb1;
    [SyncVar]
    float syncEnb2;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1F);
        // If Player_DownHP is missing, a new Start runs and waits another 0.1 s, so the lookup
        // repeats until the tag exists. Player_UpHP is optional, but Player_DownMP must exist
        // whenever Player_DownHP does.
        if (GameObject.FindGameObjectWithTag("Player_DownHP"))
        {
            if (GameObject.FindGameObjectWithTag("Player_UpHP"))
            {
                PlayerUpHP = GameObject.FindGameObjectWithTag("Player_UpHP").GetComponent<Image>();
            }
            PlayerDownHP = GameObject.FindGameObjectWithTag("Player_DownHP").GetComponent<Image>();
            PlayerDownMP = GameObject.FindGameObjectWithTag("Player_DownMP").GetComponent<Image>();
        }
        else
        {
            StartCoroutine(Start());
        }
    }

    void FixedUpdate()
    {

        // The two calls never act on the same copy: sending runs only for the local player, and
        // applying only for the others.
        TransmitlocalEnbition();
        LerplocalEnbition();
    }

    void LerplocalEnbition()
    {
        if (!isLocalPlayer)
        {
            Hp.fillAmount = syncEnb1;
            if (PlayerUpHP != null)
            {
                PlayerUpHP.fillAmount = syncEnb1;
            }
            Mp.fillAmount = syncEnb2;
        }
    }

    [Command]
    void CmdProvidelocalEnbitionToServer(float Enb1, float Enb2)
    {
        syncEnb1 = Enb1;
        syncEnb2 = Enb2;
    }
    [ClientCallback]
    void TransmitlocalEnbition()
    {
        // ClientCallback keeps this off a server-only instance, and the check also returns when no
        // client is running.
        if (!NetworkClient.active) return;
        if (isLocalPlayer)
        {
            CmdProvidelocalEnbitionToServer(Hp.fillAmount, Mp.fillAmount);

            // These HUD images stay null until Start finds them, so the local bars are mirrored
            // only after that.
            if (PlayerDownHP != null)
            {
                PlayerDownHP.fillAmount = Hp.fillAmount;

            }
            if (PlayerDownMP != null)
            {
                PlayerDownMP.fillAmount = Mp.fillAmount;

            }
        }
    }
    #endregion
    public GameObject[] Helperenable = new GameObject[2];
    public void PlayHelperEnable(int id,bool isOpen,int comType)
    {
        if (id < Helperenable.Length && id >=0)
            CmdHelperenable(id, isOpen, comType);
    }
    [Command]
    void CmdHelperenable(int id, bool isOpen, int comType)
    {
        if (id < 0 || id >= Helperenable.Length)
            return;
        RpcHelperenable(id,isOpen,comType);
    }
    [ClientRpc]
    void RpcHelperenable(int id, bool isOpen, int comType)
    {
        // Only comType 0 does anything, toggling the TrailRenderer; any other value is ignored.
        switch (comType)
        {
            case 0:
                Helperenable[id].GetComponent<TrailRenderer>().enabled = isOpen;
                break;
        }
    }


    public GameObject[] lateEffPlayObj = new GameObject[0];

    public void lateEffPlay(int id, float StartLate, Vector3 pos, Quaternion rot)
    {
        CmdlateEffPlay(id, StartLate, pos, rot);
    }

    [Command]
    void CmdlateEffPlay(int id, float StartLate, Vector3 pos, Quaternion rot)
    {
        // Only the server checks the range on this path.
        if (id < 0 || id >= lateEffPlayObj.Length)
            return;
        RpclateEffPlay(id, StartLate, pos, rot);
    }

    [ClientRpc]
    void RpclateEffPlay(int id, float StartLate, Vector3 pos, Quaternion rot)
    {
        StartCoroutine(latePlayEff(id,StartLate,pos,rot));
    }

    IEnumerator latePlayEff(int id, float StartLate, Vector3 pos, Quaternion rot)
    {
        yield return new WaitForSeconds(StartLate);
        // Each client instantiates its own local copy after StartLate seconds.
        Instantiate(lateEffPlayObj[id], pos, rot);
    }
}
