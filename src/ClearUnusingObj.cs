using UnityEngine;

/// <summary>
/// Runs in the editor too, removing reflection camera objects whenever it is enabled.
/// </summary>
[ExecuteInEditMode]
//場景中，刪除掉，編輯器上看得到的，但畫面上反射變濁水的BUG
public class ClearUnusingObj : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        // Searches every active object in the scene, so enabling this costs more in large scenes.
        GameObject[] objs = FindObjectsOfType<GameObject>();

        foreach (GameObject obj in objs) {
            if (obj.name.Contains("Water4AdvancedReflectionCamera")) {
                DestroyImmediate(obj);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
