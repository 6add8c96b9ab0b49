/// <summary>
/// Kind of shark; 惡鯊登場設定 skips the entrance for the healer.
/// </summary>
public enum 惡鯊種類
{
    惡鯊_近戰,
    惡鯊_遠戰,
    惡鯊_補師
}
