/*
 * Picks one of three sprites for this object's Image from the child HPValue image's fill amount,
 * and assigns it only when the choice changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class HpBgChanged : MonoBehaviour {

    Image HPValue;

    public Sprite[] sprite = new Sprite[3];


    void Start() {
        HPValue = transform.FindChild("HPValue").GetComponent<Image>();
    }
    int shownSpriteId;
    void Update() {
        float value = HPValue.fillAmount;
        // For example, 0.6 gives sprite 0, 0.35 gives 1, and 0.2 gives 2.
        if (value > 0.5f) {
            SetImage(0);
        }
        else if (value > 0.2f && value <= 0.5f) {
            SetImage(1);
        }
        else {
            SetImage(2);
        }
        
    }

    void SetImage(int id) {
        if (shownSpriteId != id) {
            shownSpriteId = id;
            GetComponent<Image>().sprite = sprite[id];
        }
    }

}
