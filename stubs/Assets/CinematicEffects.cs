// Stand-in for the Cinematic Image Effects asset (UnityStandardAssets.CinematicEffects.LensAberrations);
// own code, written from the game scripts' calls. The scripts set the vignette colour
// (CameraHpValueFeedbackEffectCtrl: sc.vignette.color = ...), which is kept; nothing is rendered.
// vignette is a field of a struct so that its colour can be assigned in place.
using System;
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
    public class LensAberrations : MonoBehaviour
    {
        [Serializable]
        public struct VignetteSettings
        {
            public Color color;
        }

        public VignetteSettings vignette;
    }
}
