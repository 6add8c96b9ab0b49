using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The host publishes the monster's facing; other peers turn their copy toward it.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class MonSter_Sync_Roation : NetworkBehaviour {

    [SyncVar]
    private Vector3 syncFwd;
    [SerializeField] private float lerpRate = 10;

    void FixedUpdate() {
        if (isServer) {
            syncFwd = transform.forward;
        } else {
            transform.forward = Vector3.Slerp(transform.forward, syncFwd, Time.deltaTime * lerpRate);
        }
    }
}
