// Stand-in for the Automatic LOD asset (global AutomaticLOD); own code, written from the game scripts'
// calls. It reports the vertex count of its object's mesh (GameDetalMessage's overlay); nothing is
// simplified, so the current count always equals the original count.
using UnityEngine;

public class AutomaticLOD : MonoBehaviour
{
    /// <summary>Vertices of this object's mesh, plus those of every AutomaticLOD below it when recurse.</summary>
    public int GetCurrentVertexCount(bool recurse)
    {
        return GetOriginalVertexCount(recurse);
    }

    /// <summary>Vertices of this object's mesh, plus those of every AutomaticLOD below it when recurse.</summary>
    public int GetOriginalVertexCount(bool recurse)
    {
        if (!recurse) return OwnVertexCount();
        int total = 0;
        foreach (AutomaticLOD lod in GetComponentsInChildren<AutomaticLOD>(true)) total += lod.OwnVertexCount();
        return total;
    }

    int OwnVertexCount()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null || filter.sharedMesh == null) return 0;
        return filter.sharedMesh.vertexCount;
    }
}
