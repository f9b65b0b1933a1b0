/// <summary>
/// Monster messages. The first values are sent as raw numbers by the first commit; the two sent to
/// entity 0 (DIEED, HEADSHOT_OK) must also stay clear of G_ACTORSTATE.
/// </summary>
public enum MESSAGE_TYPE
{
    MSG_TEACHING = 1,
    MSG_ROLE_FIRE_OK = 1,
    MSG_ACTOR_STOP = 3,
    MSG_TEACHING_INFO = 4,
    MSG_MONSTER_TEACHING = 6,
    MSG_TEACHING_HIT = 8,
    MSG_MONSTER_MOVE = 20,
    MSG_MONSTER_FIRE = 21,
    MSG_MONSTER_FIREWAIT = 22,
    MSG_MONSTER_DIEING = 23,
    MSG_MONSTER_ATTACK = 24,
    MSG_HEADSHOT = 25,
    MSG_MONSTER_DIEED = 26,
    MSG_HEADSHOT_OK = 27
}
