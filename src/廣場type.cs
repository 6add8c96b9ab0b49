/// <summary>
/// Two cases, 廣場前 and 廣場後, with default values zero and one.
/// </summary>
public enum 廣場type
{
    廣場前,
    廣場後
}
