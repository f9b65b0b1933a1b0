/// <summary>
/// Messages to the player (entity 2); GAMEPARSE also pauses the game when sent to entity 0.
/// </summary>
public enum G_TELEGRAMTYPE
{
    G_TELEGRAMTYPE_GAMEPARSE = 30,
    G_TELEGRAMTYPE_HP_DESS = 31,
    G_TELEGRAMTYPE_INTEGRAL_ADD = 32
}
