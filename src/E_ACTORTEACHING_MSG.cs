/// <summary>
/// Sent to entity 0 when the switch-gun lesson ends: G_ACTORSTATE_CONTINUE_ALLMON, the monsters go on.
/// </summary>
public enum E_ACTORTEACHING_MSG
{
    E_ACTORTEACHING_ARROW = 13
}
