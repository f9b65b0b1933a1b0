// UI plug-in stand-in: the pointer event handed to a button's input handler.
public struct POINTER_INFO
{
    public IUIObject targetObj;
    // True while the pointer is down.
    public bool active;
}
