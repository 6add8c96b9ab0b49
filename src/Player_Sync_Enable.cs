using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Relays the player's effects (charge, hit and guard sparks) and the new blade trail to every peer.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class Player_Sync_Enable : NetworkBehaviour
{
    public GameObject[] effObjs = new GameObject[6];

    public void PlayEff(int id, Vector3 pos, Quaternion rot)
    {
        if (id >= 0 && id < effObjs.Length)
            CmdPlayEff(id, pos, rot);
    }
    [Command]
    void CmdPlayEff(int id, Vector3 pos, Quaternion rot)
    {
        if (id < 0 || id >= effObjs.Length)
            return;
        RpcPlayEff(id, pos, rot);
    }
    [ClientRpc]
    void RpcPlayEff(int id, Vector3 pos, Quaternion rot)
    {
        Instantiate(effObjs[id], pos, rot);
    }

    public Behaviour 新刀軌;
    public void Play新刀軌(bool on)
    {
        Cmd新刀軌(on);
    }
    [Command]
    void Cmd新刀軌(bool on)
    {
        Rpc新刀軌(on);
    }
    [ClientRpc]
    void Rpc新刀軌(bool on)
    {
        新刀軌.enabled = on;
    }
}
