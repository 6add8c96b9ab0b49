/// <summary>
/// Three cases, Enter, Exit and ResetAll, with default values zero to two.
/// </summary>
public enum 判定時機
{
    Enter,
    Exit,
    ResetAll
}
