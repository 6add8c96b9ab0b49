/// <summary>
/// Boss skill a horn glow announces; the name is the horn Animator trigger (惡鯊_BOSSNetTool.Set角發亮).
/// 召喚 = summon minions, 閃電 = lightning on the players, 發射 = object shot from the horn.
/// </summary>
public enum 技能種類
{
    召喚,
    閃電,
    發射
}
