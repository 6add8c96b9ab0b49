/*
 * Hides every Renderer and Terrain under this object in Awake. Start turns them back on only when
 * an object named GameStartSetting exists in the scene; otherwise they stay hidden.
 */
using UnityEngine;



public class Check場景inWhere : MonoBehaviour {

 

    //不用偵測了，直接關
    void Awake() {

        //先關他
        foreach (Renderer ren in GetComponentsInChildren<Renderer>()) {
            ren.enabled = false;
        }

        foreach (Terrain ter in GetComponentsInChildren<Terrain>()) {
            ter.enabled = false;
        }
    }

	// Use this for initialization
	void Start () {

        // GameObject.Find returns null when no such object exists, and the implicit bool test then
        // leaves everything disabled.
        if (GameObject.Find("GameStartSetting")) {
            ActiveRens();
        }
	}


    //================================================================================
    //main
    //================================================================================
    //將主角切過來的場景啟動
    void ActiveRens() {
        foreach (Renderer ren in GetComponentsInChildren<Renderer>()) {
            ren.enabled = true;
        }

        foreach (Terrain ter in GetComponentsInChildren<Terrain>()) {
            ter.enabled = true;
        }

    }

}
