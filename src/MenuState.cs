/// <summary>
/// Menu screens; after None, the values follow GameScene's panel array order.
/// </summary>
public enum MenuState
{
    None,
    Main,
    Start,
    Highscore,
    Credits,
    Augments,
    Settings,
    Transition,
    EndWin,
    EndLose
}
