/// <summary>
/// Two cases: Enter is zero and Exit is one by default.
/// </summary>
public enum 時機
{
    Enter,
    Exit
}
