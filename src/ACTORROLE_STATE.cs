/// <summary>
/// The player's states, also sent as messages to entity 2 (one switch with G_TELEGRAMTYPE).
/// </summary>
public enum ACTORROLE_STATE
{
    ACTORROLE_IDLESTATE = (int)MESSAGE_TYPE.MSG_ROLE_FIRE_OK,
    ACTORROLE_FIRESTATE = 2,
    ACTORROLE_RELOADINGSTATE = 3,
    ACTORROLE_STOPSTATE = 7
}
