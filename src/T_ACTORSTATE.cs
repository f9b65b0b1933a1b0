/// <summary>
/// The lessons, also the messages to the tutorial entity (1).
/// </summary>
public enum T_ACTORSTATE
{
    T_ACTORSTATE_IDLESTATE = 0,
    T_ACTORSTATE_RELOADING = 1,
    T_ACTORSTATE_HP = 2,
    T_ACTORSTATE_DRUG = 3,
    T_ACTORSTATE_FIRE = 4,
    T_ACTORSTATE_GRENADE = 5,
    T_ACTORSTATE_REPLACEGUN = 6
}
