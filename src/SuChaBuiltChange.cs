/*
 * Each time it is enabled, also in the editor, it parents a copy of prefab to this object at every
 * direct child's local position, rotation and scale.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 素茶屋專用。
/// </summary>
[ExecuteInEditMode]
public class SuChaBuiltChange : MonoBehaviour
{
    Renderer[] rens = new Renderer[0];
    public Renderer[] RandomrensBuilt = new Renderer[0];

    public GameObject prefab;
    void OnEnable()
    {
        if (prefab == null)
        {
            return;
        }
        rens = GetComponentsInChildren<Renderer>();
        // n is read before the loop, so the clones added here are not visited.
        int n = transform.childCount;
        for (int i = 0; i < n; i++)
        {
            Transform temp = transform.GetChild(i);
            GameObject newObj = Instantiate(prefab) as GameObject;
            newObj.transform.parent = this.transform;
            newObj.transform.localPosition = temp.localPosition;
            newObj.transform.localRotation = temp.localRotation;
            newObj.transform.localScale = temp.localScale;
            // The name drops the last four characters of this object's name, so Abcd1234 gives
            // Abcd; names shorter than four characters throw.
            newObj.name = gameObject.name.Substring(0, gameObject.name.Length - 1 - 3);
        }
    }
    void Start()
    {

    }
    void Update()
    {

    }



    void ChangeRender(Renderer original)
    {

    }
}
