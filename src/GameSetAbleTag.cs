using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The area tag of a monster (set by 延遲新增物件 before spawning), read by FPS優化_啟動區域化.
/// The object's own tag stays its species.
/// </summary>
public class GameSetAbleTag : NetworkBehaviour {
    [SyncVar]
    public string strTag;
}
