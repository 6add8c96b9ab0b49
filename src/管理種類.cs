/// <summary>
/// Clip: the object's AudioSource takes the volume. Scrollbar: a settings scrollbar shows it.
/// </summary>
public enum 管理種類
{
    Clip,
    Scrollbar
}
