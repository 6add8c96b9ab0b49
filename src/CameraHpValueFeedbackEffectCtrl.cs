/*
 * Tints the lens vignette redder as the HPValue fill drops, recomputed each frame after all
 * updates run.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;
using UnityEngine.UI;
public class CameraHpValueFeedbackEffectCtrl : MonoBehaviour
{
    public Image HPValue;
    public float RRvalue = 5;
    public LensAberrations sc;

    void Start()
    {

    }
    void Update()
    {

    }
    void LateUpdate()
    {
        // Red is (21 + RRvalue·500·(1 − fill))/255; at full fill it is 21/255, and at 0.99 fill
        // with RRvalue 5 it is 46/255.
        sc.vignette.color = new Color((21f + RRvalue * 500f * (1 - HPValue.fillAmount)) / 255f, 0, 0);
    }
}
