/// <summary>
/// How a run ended; MakeMenu builds one end panel for each.
/// </summary>
public enum GameEnding
{
    Win,
    Lose
}
