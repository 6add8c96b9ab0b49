/// <summary>
/// Three values, Start, Stop and Reset, numbered 0, 1 and 2.
/// </summary>
public enum 集氣Type
{
    Start,
    Stop,
    Reset
}
