/*
 * Gives each MeshRenderer object at or under this one, also in the editor, a MeshCollider unless
 * HasComponent reports a Collider there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddMeshCollider : MonoBehaviour
{

    void OnEnable()
    {
        MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer meshRenderer in meshRenderers)
        {
            if (!meshRenderer.gameObject.HasComponent<Collider>())
            {
                meshRenderer.gameObject.AddComponent<MeshCollider>();
            }
        }
    }
}
