// Stand-in for Unity's UNet high-level API (UnityEngine.Networking: NetworkBehaviour, NetworkIdentity,
// NetworkServer, NetworkClient, NetworkManager, NetworkWriter/NetworkReader, the UNet attributes) and for
// the legacy UnityEngine.Network.player; own code, written from the game scripts' calls.
// UNet runs in ONE process, with no sockets: a host started with StartHost is this process (server and
// its local client), it spawns the player prefab as the local player after the online scene loads, and
// StartClient connects only to a host started in this process on the same port (see NetworkManager).
// Source-form [Command]/[ClientRpc] methods are plain method calls; the weaver-form calls
// (SendCommandInternal/SendRPCInternal) are delivered for real through a byte message read back with
// NetworkReader. EngineHost.Reset calls NetworkServer.ResetAll to drop all of this state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>The legacy networking class: only the local player's address is used (UI_IP顯示, 選擇角色).</summary>
    public static class Network
    {
        // This process is the only machine here; its address is the loopback one.
        public static NetworkPlayer player { get { return new NetworkPlayer("127.0.0.1"); } }
    }

    public struct NetworkPlayer
    {
        readonly string address;
        internal NetworkPlayer(string address) { this.address = address; }
        public string ipAddress { get { return address ?? ""; } }
    }
}

namespace UnityEngine.Networking
{
    // ---- attributes (markers: the source-form methods they mark are plain calls here) ----
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute { public int channel = 0; }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClientRpcAttribute : Attribute { public int channel = 0; }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClientCallbackAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NetworkSettingsAttribute : Attribute
    {
        public int channel = 0;
        public float sendInterval = 0.1f;
    }

    // ---- message parts ----
    public class MsgType
    {
        public const short Rpc = 2;
        public const short Command = 5;
    }

    public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
    {
        readonly uint value;
        public NetworkInstanceId(uint value) { this.value = value; }
        public uint Value { get { return value; } }
        public bool Equals(NetworkInstanceId other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is NetworkInstanceId && Equals((NetworkInstanceId)obj); }
        public override int GetHashCode() { return (int)value; }
        public override string ToString() { return value.ToString(); }
    }

    /// <summary>A growing byte buffer, little-endian; packed integers are 7-bit varints.</summary>
    public class NetworkWriter
    {
        readonly List<byte> bytes = new List<byte>();

        public NetworkWriter() { }

        public byte[] ToArray() { return bytes.ToArray(); }

        public void Write(short value) { bytes.Add((byte)value); bytes.Add((byte)(value >> 8)); }
        public void Write(bool value) { bytes.Add(value ? (byte)1 : (byte)0); }
        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }

        public void WritePackedUInt32(uint value)
        {
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                if (value != 0) b |= 0x80;
                bytes.Add(b);
            } while (value != 0);
        }
    }

    /// <summary>Reads back what a NetworkWriter wrote, in the same order.</summary>
    public class NetworkReader
    {
        readonly byte[] buffer;
        int pos;

        public NetworkReader(byte[] buffer) { this.buffer = buffer ?? new byte[0]; }

        byte ReadByte()
        {
            if (pos >= buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end of the message (" + buffer.Length + " bytes)");
            return buffer[pos++];
        }

        public short ReadInt16() { int lo = ReadByte(); int hi = ReadByte(); return (short)(lo | (hi << 8)); }
        public bool ReadBoolean() { return ReadByte() != 0; }
        public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadByte();
                if (shift > 28) throw new FormatException("NetworkReader: packed integer longer than 5 bytes");
                value |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0) return value;
            }
        }
    }

    /// <summary>Keeps the scripts' registered names and channels (the weaver's CRC check is not needed
    /// in one process).</summary>
    public class NetworkCRC
    {
        // Registered from static constructors, which run once per process: not cleared by a reset.
        static readonly Dictionary<string, int> scripts = new Dictionary<string, int>();
        public static void RegisterBehaviour(string name, int channel) { scripts[name] = channel; }
    }

    // ---- objects ----
    /// <summary>The network identity of an object: its netId (given when the server spawns it) and
    /// whether it is this process's local player.</summary>
    public sealed class NetworkIdentity : MonoBehaviour
    {
        internal NetworkInstanceId id;
        internal bool localPlayer;

        public NetworkInstanceId netId { get { return id; } }
        public bool isLocalPlayer { get { return localPlayer; } }

        /// <summary>The network behaviours this identity carries: on its object, and on children that
        /// have no identity of their own nearer to them.</summary>
        internal IEnumerable<NetworkBehaviour> Behaviours()
        {
            foreach (NetworkBehaviour nb in GetComponentsInChildren<NetworkBehaviour>(true))
                if (nb.Identity == this) yield return nb;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        uint dirtyBits;

        internal NetworkIdentity Identity { get { return GetComponentInParent<NetworkIdentity>(); } }

        /// <summary>True while this process runs a server (a host), on every network behaviour,
        /// scene objects included.</summary>
        public bool isServer { get { return NetworkServer.active; } }
        public bool isLocalPlayer { get { NetworkIdentity id = Identity; return id != null && id.isLocalPlayer; } }

        protected uint syncVarDirtyBits { get { return dirtyBits; } }

        /// <summary>What a SyncVar property setter calls: stores the value and, when it changed, marks the bit.</summary>
        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            bool changed = !EqualityComparer<T>.Default.Equals(value, fieldValue);
            fieldValue = value;
            if (changed) dirtyBits |= dirtyBit;
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
        public virtual void OnStartServer() { }

        public virtual float GetNetworkSendInterval()
        {
            var s = (NetworkSettingsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(NetworkSettingsAttribute), true);
            return s != null ? s.sendInterval : 0.1f;
        }

        // ---- weaver-form remote calls ----
        sealed class Invoker { internal short msgType; internal Type type; internal CmdDelegate func; }
        // Registered from static constructors, which run once per process: not cleared by a reset.
        static readonly Dictionary<int, Invoker> invokers = new Dictionary<int, Invoker>();

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { Register(MsgType.Command, invokeClass, cmdHash, func); }
        protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { Register(MsgType.Rpc, invokeClass, cmdHash, func); }

        static void Register(short msgType, Type invokeClass, int hash, CmdDelegate func)
        {
            if (!invokers.ContainsKey(hash)) invokers[hash] = new Invoker { msgType = msgType, type = invokeClass, func = func };
        }

        /// <summary>A client's command: goes to the server, which is in this process when the client is connected.</summary>
        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            if (!NetworkClient.active || !NetworkClient.connected)
            {
                Debug.LogError("Command " + cmdName + " not sent: no client is connected");
                return;
            }
            Deliver(writer, MsgType.Command, cmdName);
        }

        /// <summary>A server's RPC: goes to the clients; the only one that can be connected is this process's.</summary>
        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            if (!NetworkServer.active)
            {
                Debug.LogError("RPC " + rpcName + " not sent: the server is not active");
                return;
            }
            if (!NetworkClient.active || !NetworkClient.connected) return;
            Deliver(writer, MsgType.Rpc, rpcName);
        }

        /// <summary>Reads the message back (length placeholder, message type, packed hash, netId) and
        /// calls the delegate registered for the hash on the target object's behaviour of that type.</summary>
        static void Deliver(NetworkWriter writer, short expected, string name)
        {
            var reader = new NetworkReader(writer.ToArray());
            short msgType;
            int hash;
            NetworkInstanceId netId;
            try
            {
                reader.ReadInt16();
                msgType = reader.ReadInt16();
                hash = (int)reader.ReadPackedUInt32();
                netId = reader.ReadNetworkId();
            }
            catch (Exception e) { Engine.LogException(e); return; }
            Invoker inv;
            if (msgType != expected || !invokers.TryGetValue(hash, out inv) || inv.msgType != msgType)
            {
                Debug.LogError("Found no receiver for incoming " + (expected == MsgType.Command ? "command " : "RPC ") + name + " [" + hash + "]");
                return;
            }
            NetworkIdentity target = NetworkServer.Find(netId);
            if (target == null)
            {
                Debug.LogWarning("Did not find target for " + name + " message for netId " + netId);
                return;
            }
            NetworkBehaviour behaviour = target.Behaviours().FirstOrDefault(b => inv.type.IsInstanceOfType(b));
            if (behaviour == null)
            {
                Debug.LogWarning("Found no behaviour of type " + inv.type.Name + " for " + name + " on netId " + netId);
                return;
            }
            try { inv.func(behaviour, reader); }
            catch (Exception e) { Engine.LogException(e); }
        }
    }

    public class NetworkAnimator : NetworkBehaviour { }

    public class NetworkTransformChild : NetworkBehaviour
    {
        Transform targetTransform;
        public Transform target { get { return targetTransform; } set { targetTransform = value; } }
    }

    // ---- server and client ----
    public sealed class NetworkServer
    {
        static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        static uint nextId = 1;

        public static bool active { get; private set; }

        /// <summary>Gives the object a netId and calls OnStartServer on its network behaviours.</summary>
        public static void Spawn(GameObject obj)
        {
            if (!active)
            {
                Debug.LogError("SpawnObject for " + obj + ": the server is not active, objects cannot be spawned");
                return;
            }
            if (obj == null) { Debug.LogError("SpawnObject: the object is null"); return; }
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity");
                return;
            }
            SpawnIdentity(identity);
        }

        static void SpawnIdentity(NetworkIdentity identity)
        {
            if (identity.id.Value != 0 && Find(identity.id) == identity) return;   // already spawned
            identity.id = new NetworkInstanceId(nextId++);
            spawned[identity.id.Value] = identity;
            foreach (NetworkBehaviour nb in identity.Behaviours().ToArray())
            {
                try { nb.OnStartServer(); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        /// <summary>The active scene objects that carry an identity are spawned when the server starts in
        /// (or loads) its scene.</summary>
        internal static void SpawnSceneObjects()
        {
            foreach (NetworkIdentity identity in Object.FindObjectsOfType<NetworkIdentity>())
                if (identity && !identity.gameObject.persistent) SpawnIdentity(identity);
        }

        internal static NetworkIdentity Find(NetworkInstanceId netId)
        {
            NetworkIdentity identity;
            if (netId.Value == 0 || !spawned.TryGetValue(netId.Value, out identity) || identity == null) return null;
            return identity;
        }

        internal static void Start() { active = true; }

        internal static void Stop()
        {
            active = false;
            foreach (NetworkIdentity identity in spawned.Values)
                if (identity != null) { identity.id = new NetworkInstanceId(); identity.localPlayer = false; }
            spawned.Clear();
        }

        /// <summary>Drops all networking state (EngineHost.Reset calls this). The delegates and CRC names
        /// registered by static constructors are kept: those constructors do not run again.</summary>
        internal static void ResetAll()
        {
            active = false;
            spawned.Clear();
            nextId = 1;
            NetworkClient.Reset();
            NetworkManager.Reset();
        }
    }

    public class NetworkClient
    {
        internal static bool connected;
        /// <summary>True from StartHost/StartClient until the host or client stops, connected or not.</summary>
        public static bool active { get; private set; }

        internal static void Start(bool isConnected) { active = true; connected = isConnected; }
        internal static void Stop() { active = false; connected = false; }
        internal static void Reset() { Stop(); }
    }

    // ---- manager ----
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        [SerializeField] string m_NetworkAddress = "localhost";
        [SerializeField] int m_NetworkPort = 7777;
        [SerializeField] GameObject m_PlayerPrefab;
        [SerializeField] string m_OnlineScene = "";
        [SerializeField] string m_OfflineScene = "";
        [SerializeField] bool m_DontDestroyOnLoad = true;

        public string networkAddress { get { return m_NetworkAddress; } set { m_NetworkAddress = value; } }
        public int networkPort { get { return m_NetworkPort; } set { m_NetworkPort = value; } }
        public GameObject playerPrefab { get { return m_PlayerPrefab; } set { m_PlayerPrefab = value; } }
        /// <summary>Scene names, resolved through the names the host registered its scenes under.</summary>
        public string onlineScene { get { return m_OnlineScene; } set { m_OnlineScene = value ?? ""; } }
        public string offlineScene { get { return m_OfflineScene; } set { m_OfflineScene = value ?? ""; } }

        // Hosts listening in this process, by port.
        static readonly Dictionary<int, NetworkManager> listeners = new Dictionary<int, NetworkManager>();
        // The online scene a start is waiting for, and the manager that then spawns its local player.
        static int awaitedLevel = -1;
        static NetworkManager awaitingManager;

        // The engine calls the most derived Awake; NetWorkManager_Custom has none, so this one runs.
        void Awake()
        {
            if (singleton != null && singleton != this)
            {
                // One manager only: a scene reloaded under a persistent manager brings a duplicate.
                if (m_DontDestroyOnLoad) Destroy(gameObject);
                else singleton = this;
                return;
            }
            singleton = this;
            if (m_DontDestroyOnLoad) DontDestroyOnLoad(gameObject);
        }

        internal static void Reset()
        {
            singleton = null;
            listeners.Clear();
            awaitedLevel = -1;
            awaitingManager = null;
        }

        static string Normalise(string address)
        {
            string a = (address ?? "").Trim().ToLowerInvariant();
            return a == "localhost" ? "127.0.0.1" : a;
        }

        static bool IsLoopback(string normalised) { return normalised.StartsWith("127.") || normalised == "::1"; }

        /// <summary>Starts the server and its local client in this process and listens on networkPort;
        /// the online scene loads at the end of the frame and the player prefab is then spawned as the
        /// local player.</summary>
        public NetworkClient StartHost()
        {
            if (NetworkServer.active)
            {
                Debug.LogError("StartHost: a server is already running in this process");
                return null;
            }
            if (listeners.ContainsKey(m_NetworkPort))
            {
                Debug.LogError("StartHost: port " + m_NetworkPort + " is already in use");
                return null;
            }
            listeners[m_NetworkPort] = this;
            NetworkServer.Start();
            NetworkClient.Start(true);
            GoOnline();
            return new NetworkClient();
        }

        /// <summary>Connects only to a host started in this process that listens on the same port, at
        /// this manager's address (or any loopback address: a host listens on all of this machine's
        /// addresses, and the loopback one is the only one here). Otherwise the client stays active but
        /// never connects, and no scene changes.</summary>
        public NetworkClient StartClient()
        {
            NetworkManager host;
            string address = Normalise(m_NetworkAddress);
            bool reached = listeners.TryGetValue(m_NetworkPort, out host) && NetworkServer.active
                && (IsLoopback(address) || address == Normalise(host.m_NetworkAddress));
            NetworkClient.Start(reached);
            if (reached) GoOnline();
            return new NetworkClient();
        }

        /// <summary>Stops the server and the client, stops listening, and goes back to the offline scene
        /// when one is set.</summary>
        public void StopHost()
        {
            foreach (int port in listeners.Where(p => p.Value == this).Select(p => p.Key).ToArray()) listeners.Remove(port);
            NetworkServer.Stop();
            NetworkClient.Stop();
            awaitedLevel = -1;
            awaitingManager = null;
            if (m_OfflineScene != "")
            {
                int named = SceneIndex(m_OfflineScene);
                if (named >= 0) Engine.pendingLoad = named; else Debug.LogError("Offline scene '" + m_OfflineScene + "' is not registered");
            }
        }

        static int SceneIndex(string scene)
        {
            int index;
            if (Engine.sceneNames.TryGetValue(scene, out index)) return index;
            string shortName = System.IO.Path.GetFileNameWithoutExtension(scene);
            return Engine.sceneNames.TryGetValue(shortName, out index) ? index : -1;
        }

        /// <summary>Loads the online scene at the end of the frame and spawns the local player after it;
        /// with no online scene (or the same one already loaded) the player is spawned now.</summary>
        void GoOnline()
        {
            int level = -1;
            if (m_OnlineScene != "")
            {
                level = SceneIndex(m_OnlineScene);
                if (level < 0) Debug.LogError("Online scene '" + m_OnlineScene + "' is not registered");
            }
            if (level < 0 || level == Engine.loadedLevel)
            {
                OnlineReady();
                return;
            }
            awaitedLevel = level;
            awaitingManager = this;
            Engine.LevelLoaded -= OnLevelLoaded;
            Engine.LevelLoaded += OnLevelLoaded;
            Engine.pendingLoad = level;
        }

        static void OnLevelLoaded(int level)
        {
            NetworkManager manager = awaitingManager;
            bool awaited = level == awaitedLevel;
            awaitedLevel = -1;
            awaitingManager = null;
            if (awaited && manager != null && NetworkServer.active) manager.OnlineReady();
        }

        void OnlineReady()
        {
            NetworkServer.SpawnSceneObjects();
            if (!NetworkClient.connected) return;
            if (m_PlayerPrefab == null)
            {
                Debug.LogError("The player prefab of the NetworkManager is empty");
                return;
            }
            // The player keeps the prefab's own position and rotation (there are no start positions).
            GameObject player = Instantiate(m_PlayerPrefab);
            NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("The player prefab has no NetworkIdentity");
                return;
            }
            // isLocalPlayer is set right after Instantiate: Awake has already run inside Instantiate, but
            // the player's Start (next frame) is what reads it (遊戲初始化.Start tags the local animator).
            identity.localPlayer = true;
            NetworkServer.Spawn(player);
        }
    }
}
