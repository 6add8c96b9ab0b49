// Stand-in for the Standard Assets image effects (UnityStandardAssets.ImageEffects: GlobalFog,
// CameraMotionBlur); own code, written from the game scripts' calls. The scripts only switch them on
// and off (.enabled); nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class GlobalFog : UnityEngine.MonoBehaviour
    {
    }

    public class CameraMotionBlur : UnityEngine.MonoBehaviour
    {
    }
}
