/*
 * Plays sound effects on every client through one shared instance. Awake publishes itself as the
 * static sc and collects the object's AudioSources. PlaySd, on the server only, sends a ClientRpc,
 * and each client plays the clip at that index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

public class a_2DSoundHelpSyncPlayer : NetworkBehaviour
{
    public static a_2DSoundHelpSyncPlayer sc;
    [SerializeField]
    List<AudioClip> clips = new List<AudioClip>();
    [SerializeField]
    List<AudioSource> source = new List<AudioSource>();
    int nowsourceid;

    void Awake()
    {
        sc = this;
        foreach (AudioSource ad in GetComponents<AudioSource>())
        {
            source.Add(ad);
        }
    }

    public void PlaySd(int id)
    {
        if (isServer)
        {
            RpcPlaySd(id);
        }
    }
    [Command]
    void CmdPlaySd(int id)
    {
        RpcPlaySd(id);
    }
    [ClientRpc]
    void RpcPlaySd(int id)
    {
        // Ids outside the clip list are ignored silently.
        if (id < 0 || id >= clips.Count)
            return;
        // Successive sounds rotate through the collected sources in turn.
        source[nowsourceid % source.Count].PlayOneShot(clips[id]);
        nowsourceid++;
    }
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
