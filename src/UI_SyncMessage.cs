/*
 * Fills the IP-address and connection-status labels of the scene object tagged "選角介面" for a
 * networked host and guest. Awake caches this machine's IPv4 address. Start finds the label
 * components by child path, retrying every 0.1 s until the tagged object exists. FixedUpdate,
 * throttled to once per second by locker and Waitlocker, copies the synced ServerIP and ClientIP
 * into the labels and sends this side's address by Command until both left address labels hold
 * text, then disables the component. UpdateState sends a status string by Command, which the
 * server relays by ClientRpc to the host or guest status labels on every client.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class UI_SyncMessage : NetworkBehaviour
{   
    
    string MyIP = string.Empty;
    /// <summary>
    /// True while a refresh has run and Waitlocker has not yet cleared it, so FixedUpdate skips its
    /// work.
    /// </summary>
    bool locker = false;
    bool OneSet = false;
    [SerializeField]
    public GameObject 選角介面;
    [SerializeField]
    public Text Sync_Host_R_IPState;
    [SerializeField]
    public Text Sync_Guest_R_IPState;
    [SerializeField]
    public Text Sync_Host_L_IPState;
    [SerializeField]
    public Text Sync_Guest_L_IPState;
    [SerializeField]
    public GameObject Sync_SumState;
    [SerializeField]
    public Text Sync_Host_L_IPAddress;
    [SerializeField]
    public Text Sync_Guest_L_IPAddress;
    [SerializeField]
    public Text Sync_Host_R_IPAddress;
    [SerializeField]
    public Text Sync_Guest_R_IPAddress;
    /// <summary>
    /// Set on the server through CmdProvideIPToServer and replicated to clients, where
    /// ReNewServerIP shows it.
    /// </summary>
    [SyncVar]
    string ServerIP;
    [SyncVar]
    string ClientIP;
    void Awake()
    {
        MyIP = LocalIPAddress();
    }
    // Use this for initialization
    void Start()
    {
        // Without the tagged object every label stays unset, so FixedUpdate does nothing until
        // this succeeds.
        if (GameObject.FindGameObjectWithTag("選角介面"))
        {
            選角介面 = GameObject.FindGameObjectWithTag("選角介面");
            if (選角介面 != null)
            {
                Sync_Host_R_IPState = 選角介面.transform.FindChild("Sync_HostPlayerMessage/R_IPAddress/R_IPState").gameObject.GetComponent<Text>();
                Sync_Guest_R_IPState = 選角介面.transform.FindChild("Sync_GuestPlayerMessage/R_IPAddress/R_IPState").gameObject.GetComponent<Text>();
                Sync_Host_L_IPState = 選角介面.transform.FindChild("Sync_HostPlayerMessage/L_IPAddress/L_IPState").gameObject.GetComponent<Text>();
                Sync_Guest_L_IPState = 選角介面.transform.FindChild("Sync_GuestPlayerMessage/L_IPAddress/L_IPState").gameObject.GetComponent<Text>();
                Sync_SumState = 選角介面.transform.FindChild("Sync_SumState").gameObject;
                Sync_Host_L_IPAddress = 選角介面.transform.FindChild("Sync_HostPlayerMessage/L_IPAddress").gameObject.GetComponent<Text>();
                Sync_Guest_L_IPAddress = 選角介面.transform.FindChild("Sync_GuestPlayerMessage/L_IPAddress").gameObject.GetComponent<Text>();
                Sync_Host_R_IPAddress = 選角介面.transform.FindChild("Sync_HostPlayerMessage/R_IPAddress").gameObject.GetComponent<Text>();
                Sync_Guest_R_IPAddress = 選角介面.transform.FindChild("Sync_GuestPlayerMessage/R_IPAddress").gameObject.GetComponent<Text>();
            }
        }
        else
        {
            // Not in the scene yet: looks again a little later.
            Invoke("Start", 0.1f);
        }
    }
    
    void FixedUpdate()
    {
        if (選角介面 != null && !OneSet && !locker)
        {
            // The loop keeps going while either left address label is empty, which happens until
            // the synced addresses have arrived.
            if(Sync_Host_L_IPAddress.text == string.Empty || Sync_Guest_L_IPAddress.text == string.Empty)
            {
                ReNewServerIP();
                TransmitServerIP();
                TransmitClientIP();
                locker = true;
                // Re-arming after one second limits the label refresh and the address commands to
                // once per second instead of every physics step.
                Invoke("Waitlocker",1f);
            }else{
                CancelInvoke("Waitlocker");
                // Disabling this component ends the FixedUpdate polling; the pending Waitlocker is
                // cancelled first.
                GetComponent<UI_SyncMessage>().enabled = false;
            }
        }
    }
    void Waitlocker()
    {
        locker = false;
        CancelInvoke("Waitlocker");
        
    }
    /// <summary>
    /// Only the left labels are null-checked; the right address labels must already have been found
    /// by Start.
    /// </summary>
    void ReNewServerIP()
    {
        if (Sync_Host_L_IPAddress != null)
            Sync_Host_L_IPAddress.text = ServerIP;
        Sync_Host_R_IPAddress.text = ServerIP;
        if (Sync_Guest_L_IPAddress != null)
            Sync_Guest_L_IPAddress.text = ClientIP;
        Sync_Guest_R_IPAddress.text = ClientIP;
    }
    [Command]
    void CmdProvideIPToServer(string IP)
    {
        // Runs on the server; assigning the SyncVar there replicates the value to every client.
        ServerIP = IP;
    }
    [ClientCallback]
    void TransmitServerIP()
    {
        if (!NetworkClient.active)
        {
            return;
        }

        // Only the host sends the server address; TransmitClientIP sends from the other side.
        if (isServer)
        {
            CmdProvideIPToServer(MyIP);
            return;
        }
    }
    [Command]
    void CmdProvideIPToClient(string IP)
    {
        ClientIP = IP;
    }
    [ClientCallback]
    void TransmitClientIP()
    {
        if (!NetworkClient.active)
        {
            return;
        }

        // Only a client that is not the server reports its address as ClientIP.
        if (!isServer)
        {
            CmdProvideIPToClient(MyIP);
            return;
        }  
    }
    
    /// <summary>
    /// isSv picks the host or guest labels; Pre becomes the right state label's text and the left
    /// one gets a fixed string.
    /// </summary>
    public void UpdateState(bool isSv,string Pre)
    {
        if (選角介面 != null)
        {
            if (isSv)
            {
                CmdUpdateStateHost(Pre);
            }
            else
            {
                CmdUpdateStateClient(Pre);
            }
        }
    }
    [Command]
    void CmdUpdateStateHost(string Pre)
    {
        // The server turns the command into a ClientRpc so every client's labels show the same
        // state.
        RpcUpdateStateHost(Pre);
    }
    [ClientRpc]
    void RpcUpdateStateHost(string Pre)
    {
        if (Sync_Host_R_IPState != null)
        {
            Sync_Host_R_IPState.text = Pre;
        }
        if (Sync_Host_L_IPState != null)
        {
            Sync_Host_L_IPState.text = "已連線";
        }
    }
    [Command]
    void CmdUpdateStateClient(string Pre)
    {
        RpcUpdateStateClient(Pre);
    }
    [ClientRpc]
    void RpcUpdateStateClient(string Pre)
    {
        if (Sync_Guest_R_IPState != null)
        {
            Sync_Guest_R_IPState.text = Pre;
        }
        if (Sync_Guest_L_IPState != null)
        {
            Sync_Guest_L_IPState.text = "已連線";
        }
    }
    /// <summary>
    /// 固有のIPアドレスの取得
    /// </summary>
    public string LocalIPAddress()
    {
        System.Net.IPHostEntry host;
        string localIP = string.Empty;
        // Resolves this machine's host name and keeps the first IPv4 (InterNetwork) address; the
        // result stays empty if none is listed.
        host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
        foreach (System.Net.IPAddress ip in host.AddressList)
        {
            if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                localIP = ip.ToString();
                break;
            }
        }
        return localIP;
    }
}
