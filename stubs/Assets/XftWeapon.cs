// Stand-in for the X-WeaponTrail asset (XftWeapon.XWeaponTrail); own code, written from the game
// scripts' calls. The scripts only switch trails on and off (.enabled); nothing is drawn.
namespace XftWeapon
{
    public class XWeaponTrail : UnityEngine.MonoBehaviour
    {
    }
}
