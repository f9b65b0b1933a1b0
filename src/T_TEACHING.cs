/// <summary>
/// The kinds of tutorial step, as GameInfor.TeachingIndex counts them.
/// </summary>
public enum T_TEACHING
{
    T_TALK = 0,
    T_ARTOW = 1,
    T_SPECIAL = 2
}
