/*
 * Cycles this Renderer's mainTexture through every Texture loaded from Resources at ResourcesPath,
 * one every 1/fps seconds, repeating while loop is set. Start runs a pass automatically. Play
 * starts another pass, which runs alongside any pass already going.
 */
using UnityEngine;
using System.Collections;

public class PlayMaterialAnimWithAssets : MonoBehaviour {

    public string ResourcesPath = string.Empty;
    public float fps = 30f;

    private Renderer ren;
    private Texture[] sp;

    public bool loop = true;


    void Awake()
    {
        sp = Resources.LoadAll<Texture>(ResourcesPath);
        ren = GetComponent<Renderer>();
    }

    public void Play()
    {
        StartCoroutine(Start());
    }
    IEnumerator Start()
    {
        foreach (var spTmp in sp)
        {
            
            // Renderer.material returns this renderer's own material instance, so other renderers
            // sharing the material are not changed.
            ren.material.mainTexture = spTmp;
            yield return new WaitForSeconds(1/fps);
        }

        if (loop && sp.Length > 0)
            StartCoroutine(Start());
        else StopCoroutine(Start());
    }
	 
}
