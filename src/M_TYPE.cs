/// <summary>
/// Kinds of monster.
/// </summary>
public enum M_TYPE
{
    M_TYPE_GENERAL,
    M_TYPE_BOSS,
    M_TYPE_TEACHING,
    M_TYPE_BARREL,
    M_TYPE_NOMOVE1
}
