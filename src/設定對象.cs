/// <summary>
/// Two cases, 武器技能 then 武器行動, with default values zero and one.
/// </summary>
public enum 設定對象
{
    武器技能,
    武器行動
}
