using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The local player camera's motion blur: on while 模糊 is wanted or a blur amount is set.
/// </summary>
public class 鏡頭腳本控制 : MonoBehaviour {

    public static bool 模糊;
    public static 鏡頭腳本控制 sc;

    public float 模糊量;
    CameraMotionBlur blur;

    void Awake() {
        sc = this;
        blur = GetComponent<CameraMotionBlur>();
    }

    public void setCinematicEffectsMotionBlur(float value) {
        模糊量 = value;
    }

    void Update() {
        blur.enabled = 模糊 || 模糊量 > 0;
    }
}
