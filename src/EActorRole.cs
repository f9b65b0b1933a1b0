/// <summary>
/// The fixed entity ids of the three actors.
/// </summary>
public enum EActorRole
{
    EActorRole_Game = 0,
    EActorRole_Teaching = 1,
    EActorRole_Role = 2
}
