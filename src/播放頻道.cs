/// <summary>
/// Two cases, Sprite and Materials, with default values zero and one.
/// </summary>
public enum 播放頻道
{
    Sprite,
    Materials
}
