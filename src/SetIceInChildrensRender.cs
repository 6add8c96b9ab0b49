/*
 * After 0.1 s, gives each child MeshRenderer exactly two materials: its first existing one and
 * iceMt.
 */
using UnityEngine;
using System.Collections;

public class SetIceInChildrensRender : MonoBehaviour {

    [SerializeField]
    private Material iceMt;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(.1f);
        if (GetComponentInChildren<MeshRenderer>())
        {
            foreach (var ms in GetComponentsInChildren<MeshRenderer>())
            {
                var mts = new Material[2];
                // Any materials past the first are dropped. On a single-submesh mesh, Unity draws
                // the second material over the whole mesh again.
                mts[0] = ms.materials[0];
                mts[1] = iceMt;
                ms.materials = mts;

            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
