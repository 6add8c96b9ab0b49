/*
 * On enable, retargets each NetworkTransformChild on root to the child at the same index in path,
 * so path needs matching entries.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ChangeBone : MonoBehaviour
{
    public GameObject root;
    public string[] path;

    void OnEnable()
    {
        if (root != null)
        {
            NetworkTransformChild[] temp = root.GetComponents<NetworkTransformChild>();

            for (int i = 0; i < temp.Length; i++)
            {
                temp[i].target = transform.FindChild(path[i]);
            }
        }
    }

}
