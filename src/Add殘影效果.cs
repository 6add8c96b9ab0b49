using UnityEngine;
using System.Collections;

/// <summary>
/// Afterimages of this skinned mesh: for a while, leaves frozen copies of the current pose that
/// fade out and are destroyed.
/// </summary>
public class Add殘影效果 : MonoBehaviour {

    /// <summary>
    /// Seconds between two copies.
    /// </summary>
    public float 間隔 = 0.05f;

    SkinnedMeshRenderer skin;

    void Awake() {
        skin = GetComponent<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// x is passed by Add殘影效果WithAnimator (always 0) and not used.
    /// </summary>
    public void Play(float 持續時間, float x, float 淡出時間, Color startColor) {
        StartCoroutine(產生殘影(持續時間, 淡出時間, startColor));
    }

    IEnumerator 產生殘影(float 持續時間, float 淡出時間, Color startColor) {
        float t = 0;
        do {
            Mesh mesh = new Mesh();
            skin.BakeMesh(mesh);

            GameObject 殘影 = new GameObject("殘影");
            殘影.transform.position = transform.position;
            殘影.transform.rotation = transform.rotation;
            殘影.AddComponent<MeshFilter>().mesh = mesh;
            MeshRenderer ren = 殘影.AddComponent<MeshRenderer>();
            ren.material = skin.material;
            ren.material.color = startColor;
            StartCoroutine(淡出(ren, mesh, 淡出時間, startColor));

            yield return new WaitForSeconds(間隔);
            t += 間隔;
        } while (t < 持續時間);
    }

    IEnumerator 淡出(MeshRenderer ren, Mesh mesh, float 淡出時間, Color startColor) {
        Color c = startColor;
        float t = 0;
        while (t < 淡出時間) {
            yield return new WaitForSeconds(0f);
            t += Time.deltaTime;
            c.a = startColor.a * (1 - Mathf.Clamp01(t / 淡出時間));
            ren.material.color = c;
        }
        Destroy(ren.gameObject);
        Destroy(mesh);
    }
}
