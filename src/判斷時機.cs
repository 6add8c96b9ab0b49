/// <summary>
/// Two cases, Enter and Exit, with default values zero and one.
/// </summary>
public enum 判斷時機
{
    Enter,
    Exit
}
