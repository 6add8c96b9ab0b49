/*
 * A networked trigger zone that stays locked until Access is set. While a tagged player stays
 * inside with Access false, it sets isin and shows a message. Once Access is true, it fades its
 * renderers toward dcolor, turns off 進入 on both animators and destroys itself after 1.5 seconds.
 * SetAccess sends a command to the server, whose RPC then sets Access on each client. isin and
 * Access are SyncVars serialized by hand with dirty bits 1 and 2.
 */
using UnityEngine;
using UnityEngine.Networking;

public class 動態障礙物Trigger : NetworkBehaviour
{
    public static 動態障礙物Trigger sc;
    public Animator[] anim = new Animator[2];
    public Renderer[] ren = new Renderer[0];
    public Color[] FadeColor = new Color[0];
    Color dcolor = new Color(1,140f/255f,0);
    [SyncVar]bool isin;
    [SyncVar]public bool Access;
    static int kCmdCmdSetAsses;
    static int kRpcRpcSetSccess;

    void OnTriggerStay(Collider co)
    {
        // The isin check shows the message once per stay rather than on every physics step. The
        // collider needs a child whose own first child is tagged PlayerAnimator.
        if(co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator" && !Access && !isin)
        {
            // Set through the property so SetSyncVar flags dirty bit 1.
            Networkisin = true;
            co.GetComponentInParent<遊戲初始化>().PlayMessage("請完成教學模式...");
        }
    }

    void OnTriggerExit(Collider co)
    {
        // Leaving clears isin so a later entry shows the message again.
        if(co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator" && !Access)
        {
            Networkisin = false;
        }
    }

    void Awake()
    {
        sc = this;
        dcolor.a = 0;
    }

    void Start()
    {
        foreach (Animator item in anim)
        {
            item.SetBool("進入",true);
        }
        transform.position = new Vector3(98.74f , 19.85f , 209.76f);
        transform.rotation = Quaternion.Euler(new Vector3(90,0,0));
    }

    void Update()
    {
        for (int i = 0; i < ren.Length; i++)
        {
            if(ren[i].material.HasProperty("_Color"))
                ren[i].material.color = Color.Lerp(ren[i].material.color , !Access ? FadeColor[i] : dcolor , Time.deltaTime * 3);
        }
        if(Access)
        {
            // Access is never cleared here, so this repeats every frame until the object is gone.
            anim[0].SetBool("進入",false);
            anim[1].SetBool("進入",false);
            Destroy(gameObject , 1.5f);
        }
    }

    public bool Networkisin
    {
        get
        {
            return isin;
        }
        set
        {
            // SetSyncVar acts only when the value changes: it stores the new value and sets the
            // given dirty bit.
            base.SetSyncVar(value , ref isin , 1);
        }
    }

    public bool NetworkAccess
    {
        get
        {
            return Access;
        }
        set
        {
            base.SetSyncVar(value , ref Access , 2);
        }
    }

    public void SetAccess()
    {
        // Callable from a client: the server runs CmdSetAsses, whose RPC then sets Access on every
        // client.
        CallCmdSetAsses();
    }

    [Command]
    void CmdSetAsses()
    {
        CallRpcSetSccess();
    }
    [ClientRpc]
    void RpcSetSccess()
    {
        NetworkAccess = true;
    }
    void UNetVersion()
    {
    }

    protected static void InvokeCmdCmdSetAsses(NetworkBehaviour obj , NetworkReader reader)
    {
        if(!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetAsses called on client.");
            return;
        }
        ((動態障礙物Trigger)obj).CmdSetAsses();
    }

    public void CallCmdSetAsses()
    {
        if(!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSetAsses called on server.");
            return;
        }
        // A host calls the command directly instead of sending it.
        if(isServer)
        {
            CmdSetAsses();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write(MsgType.Command);
        writer.WritePackedUInt32((uint)kCmdCmdSetAsses);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer , 0 , "CmdSetAsses");
    }

    protected static void InvokeRpcRpcSetSccess(NetworkBehaviour obj , NetworkReader reader)
    {
        if(!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetSccess called on server.");
            return;
        }
        ((動態障礙物Trigger)obj).RpcSetSccess();
    }

    public void CallRpcSetSccess()
    {
        if(!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetSccess called on client.");
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write(MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcSetSccess);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer , 0 , "RpcSetSccess");
    }

    static 動態障礙物Trigger()
    {
        // These hashes must match the ones written by CallCmdSetAsses and CallRpcSetSccess so that
        // incoming messages reach the Invoke methods.
        kCmdCmdSetAsses = -585803089;
        NetworkBehaviour.RegisterCommandDelegate(typeof(動態障礙物Trigger) , kCmdCmdSetAsses , new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSetAsses));
        kRpcRpcSetSccess = -2072885828;
        NetworkBehaviour.RegisterRpcDelegate(typeof(動態障礙物Trigger) , kRpcRpcSetSccess , new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSetSccess));
        NetworkCRC.RegisterBehaviour("動態障礙物Trigger" , 0);
    }

    public override bool OnSerialize(NetworkWriter writer , bool forceAll)
    {
        if(forceAll)
        {
            writer.Write(isin);
            writer.Write(Access);
            return true;
        }
        // Outside the initial state, the dirty mask is written once, followed by each flagged
        // field in bit order. The mask is written even when nothing changed, so the reader always
        // finds one.
        bool wroteDirtyBits = false;
        if((syncVarDirtyBits & 1u) != 0u)
        {
            if(!wroteDirtyBits)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            writer.Write(isin);
        }
        if((syncVarDirtyBits & 2u) != 0u)
        {
            if(!wroteDirtyBits)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            writer.Write(Access);
        }
        if(!wroteDirtyBits)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        return wroteDirtyBits;
    }

    public override void OnDeserialize(NetworkReader reader , bool initialState)
    {
        if(initialState)
        {
            isin = reader.ReadBoolean();
            Access = reader.ReadBoolean();
            return;
        }
        // Mirrors the order OnSerialize uses: a mask of 2 reads only Access, and a mask of 3 reads
        // isin and then Access.
        int dirtyBits = (int)reader.ReadPackedUInt32();
        if((dirtyBits & 1) != 0)
        {
            isin = reader.ReadBoolean();
        }
        if((dirtyBits & 2) != 0)
        {
            Access = reader.ReadBoolean();
        }
    }
}
