/*
 * On the server only, waits lateTime seconds and then instantiates every prefab in Prefab at that
 * prefab's own stored position and rotation. It then network-spawns every object in each clone's
 * hierarchy that has a NetworkIdentity.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class HelpSpawnTooler : NetworkBehaviour
{
    public float lateTime = 1f;
    [SerializeField]
    private GameObject[] Prefab = new GameObject[3];

    public override void OnStartServer()
    {
        
        // Each entry gets its own coroutine, so all the waits run in parallel and the clones
        // appear together.
        for (int a = 0; a < Prefab.Length; a++)
        {
            StartCoroutine(
Ins(a));
        }
    }

	// Use this for initialization
	void Start () {
        
	}

    IEnumerator Ins(int i)
    {
        yield return new WaitForSeconds(lateTime);
        var go = Instantiate(Prefab[i], Prefab[i].transform.position, Prefab[i].transform.rotation) as GameObject;
        foreach(var nid in go.GetComponentsInChildren<NetworkIdentity>())
        NetworkServer.Spawn(nid.gameObject);
    }
}
