/// <summary>
/// Three named values, numbered 0, 1 and 2 in declared order.
/// </summary>
public enum 配音種類
{
    管理者,
    背景音,
    效果音
}
