/// <summary>
/// Game mode: normal, or enhanced (a cleared level moves on to the next).
/// </summary>
public enum MODE
{
    MODE_NORMAL = 0,
    MODE_BEING = 1
}
