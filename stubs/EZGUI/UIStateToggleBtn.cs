// UI plug-in stand-in: a button that shows one of several states.
public class UIStateToggleBtn : UIButton
{
    public int StateNum;

    public void SetState(int s)
    {
        StateNum = s;
    }
}
