/// <summary>
/// Save triggers: none, on game over, or on exiting the game.
/// </summary>
public enum ISaveType
{
    None,
    GameOver,
    ExitGame,
}
