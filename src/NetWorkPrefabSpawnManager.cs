using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

/// <summary>
/// Spawns networked prefabs by id on the host after a delay; calls on clients are ignored.
/// </summary>
public class NetWorkPrefabSpawnManager : NetworkBehaviour {
    public static NetWorkPrefabSpawnManager sc;
    public GameObject[] prefabs = new GameObject[24];

    void Awake() {
        sc = this;
    }

    public void SpawnObj(int id, Vector3 pos, Quaternion rot, float startlate) {
        if (!isServer)
            return;

        StartCoroutine(lateSpawn(id, pos, rot, startlate));
    }

    IEnumerator lateSpawn(int id, Vector3 pos, Quaternion rot, float startlate) {
        yield return new WaitForSeconds(startlate);
        GameObject go = Instantiate(prefabs[id], pos, rot) as GameObject;
        NetworkServer.Spawn(go);
    }
}
