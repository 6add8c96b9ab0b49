using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The host publishes the monster's position; other peers ease their copy toward it.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class MonSter_Sync_Position : NetworkBehaviour {

    [SyncVar]
    private Vector3 syncPos;
    [SerializeField] private float lerpRate = 10;

    void FixedUpdate() {
        if (isServer) {
            syncPos = transform.position;
        } else {
            transform.position = Vector3.Lerp(transform.position, syncPos, Time.deltaTime * lerpRate);
        }
    }
}
