/// <summary>
/// A monster's state; re-sent as a message on resume, so each equals its MESSAGE_TYPE.
/// </summary>
public enum M_ACTORSTATE
{
    // No message has this value: an idle monster just stays idle on resume.
    M_ACTORSTATE_IDLE = 0,
    M_ACTORSTATE_MOVE = (int)MESSAGE_TYPE.MSG_MONSTER_MOVE,
    M_ACTORSTATE_FIRE = (int)MESSAGE_TYPE.MSG_MONSTER_FIRE,
    M_ACTORSTATE_FIREWAIT = (int)MESSAGE_TYPE.MSG_MONSTER_FIREWAIT,
    M_ACTORSTATE_DEAD = (int)MESSAGE_TYPE.MSG_MONSTER_DIEING
}
