/// <summary>
/// The corner the tutorial arrow points to.
/// </summary>
public enum ARROW_DIR
{
    LEFT_UP,
    RIGHT_UP,
    LEFT_DWON,
    RIGHT_DWON
}
