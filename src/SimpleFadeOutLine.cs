using UnityEngine;

/// <summary>
/// Writes setColor into this object's renderer colour every frame (補血道具fading raises its alpha).
/// </summary>
public class SimpleFadeOutLine : MonoBehaviour {
    public Color setColor = new Color(1, 1, 1, 0);
    Renderer ren;

    void Awake() {
        ren = GetComponent<Renderer>();
    }

    void Update() {
        ren.material.color = setColor;
    }
}
