using UnityEngine;

/// <summary>
/// On a water trigger volume: tracks whether the local player is in water and plays the splash
/// when an animation state asks for it (UpByAnim).
/// </summary>
public class Add水濺起 : MonoBehaviour {

    public static bool inWater;
    public static bool UpByAnim;

    ParticleSystem 水花;
    Transform player;

    void Start() {
        水花 = GetComponentInChildren<ParticleSystem>();
    }

    void OnTriggerEnter(Collider co) {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator") {
            player = co.transform;
            inWater = true;
        }
    }

    void OnTriggerExit(Collider co) {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator") {
            player = null;
            inWater = false;
        }
    }

    void Update() {
        if (!UpByAnim)
            return;
        // A request made out of water is dropped; in water the volume holding the player plays it.
        if (!inWater) {
            UpByAnim = false;
        } else if (player != null) {
            UpByAnim = false;
            水花.transform.position = player.position;
            水花.Play();
        }
    }
}
