/*
 * Replays sounds and an animator flag on every client: a local call sends a Command to the server,
 * which passes the request on through a ClientRpc. For sounds, the server checks the clip index
 * before broadcasting. Each client then waits the given delay in a coroutine before calling
 * PlayOneShot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class Player_Sync_Sound_or_Other : NetworkBehaviour
{
    public AudioSource source;
    public AudioClip[] clip = new AudioClip[0];

    public void PlaySound(int id, float isFirstLate = 0f)
    {
        // The index is checked before sending, and again on the server, because the command can
        // come from any client.
        if (id >= 0 && id < clip.Length)
            CmdProvidelocalEnbitionToServer(id, isFirstLate);
    }
    [Command]
    void CmdProvidelocalEnbitionToServer(int id, float isFirstLate)
    {
        if (id < 0 || id >= clip.Length)
            return;
        RpcTransmitlocalEnbition(id, isFirstLate);
    }

    [ClientRpc]
    void RpcTransmitlocalEnbition(int id, float isFirstLate)
    {
        StartCoroutine(lateSound(id, isFirstLate));
    }

    IEnumerator lateSound(int id,float isFirstLate)
    {
        // isFirstLate is a delay in seconds taken as given by the caller.
        yield return new WaitForSeconds(isFirstLate);
        source.PlayOneShot(clip[id]);
    }

    [Header("刀發亮")]
    public Animator Knife發亮;
    public void 刀發亮(bool value)
    {
        // This follows the same client-to-server-to-all-clients route as sounds, but without any
        // range check.
        CmdEnb發亮(value);
    }

    [Command]
    void CmdEnb發亮(bool value)
    {
        RpcEnb發亮(value);
    }
    [ClientRpc]
    void RpcEnb發亮(bool value)
    {
        Knife發亮.SetBool("拔刀", value);
    }
}
