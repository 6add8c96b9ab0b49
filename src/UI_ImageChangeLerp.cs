using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trailing bar behind a monster's HP bar: eases its fill toward the HP bar's, so a hit shows
/// as a shrinking strip. Switched off with the rest of a sleeping monster.
/// </summary>
public class UI_ImageChangeLerp : MonoBehaviour {

    public Image target;
    public float lerpSpeed = 3;
    Image image;

    void Awake() {
        image = GetComponent<Image>();
    }

    void Update() {
        image.fillAmount = Mathf.Lerp(image.fillAmount, target.fillAmount, Time.deltaTime * lerpSpeed);
    }
}
