public enum 產生位置陣列
{
    主角root,
    // the weapon: 鐮刀軌跡's position, 武器_Anim's rotation (PlayParticle)
    武器
}
