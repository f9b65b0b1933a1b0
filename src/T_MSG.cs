/// <summary>
/// Extra information of a lesson message, read back with (int)telegram.obj.
/// </summary>
public enum T_MSG
{
    T_MSG_RELOADING_One = 0,
    T_MSG_DRUG = 1,
    T_MSG_FIRE_One = 2
}
