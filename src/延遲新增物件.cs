/*
 * Spawns 產生數 networked copies of Prefab around this object on the server, all after the same
 * lateTime delay. Each copy gets, through GameSetAbleTag, the tag this object started with, which
 * Start moves into the synced str before clearing the object's own tag.
 */
using UnityEngine.Networking;
using System.Collections;
using UnityEngine;


[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class 延遲新增物件 : NetworkBehaviour {
    [SerializeField]
    GameObject Prefab;
    public int 產生數 = 3;
    public float  lateTime = 1;
    [SyncVar]
    public string str; 
    public override void OnStartServer()
    {  
        for (int i = 1; i <= 產生數; i++) {
            StartCoroutine(ins());
        } 
    }
    void Start() {
        str = gameObject.tag;
        gameObject.tag = "Untagged";
    }
    IEnumerator ins() {  
        yield return new WaitForSeconds(lateTime);
        GameObject gg = Instantiate(Prefab, transform.position, Quaternion.identity)as GameObject;
        gg.transform.parent = transform;
        // The int overload of Random.Range excludes its maximum, so offsets run from -4 to 3 on x
        // and from -3 to 2 on z.
        gg.transform.localPosition = new Vector3(Random.Range(-4, 4), 0, Random.Range(-3, 3));
        gg.transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        gg.GetComponent<GameSetAbleTag>().strTag = str;
        if (isServer) {
            gg.GetComponent<NavMeshAgent>().enabled = true;
        }
        NetworkServer.Spawn(gg);
    }
}
