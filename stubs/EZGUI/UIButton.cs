// UI plug-in stand-in: a pressable button.
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

[RequireComponent(typeof(MeshRenderer))]
public class UIButton : MonoBehaviour, IUIObject
{
    public bool controlIsEnabled = true;
    EZValueChangedDelegate clickHandler;
    EZInputDelegate inputHandler;

    public void SetValueChangedDelegate(EZValueChangedDelegate d)
    {
        clickHandler = d;
    }

    public void RemoveValueChangedDelegate(EZValueChangedDelegate d)
    {
        if (clickHandler == d)
        {
            clickHandler = null;
        }
    }

    public void SetInputDelegate(EZInputDelegate d)
    {
        inputHandler = d;
    }

    // Host side: the pointer goes down on the button.
    public bool Press()
    {
        if (!CanTakeInput())
        {
            return false;
        }
        Pointer(true);
        return true;
    }

    // Host side: the pointer comes up on the button, which is a click.
    public bool Release()
    {
        if (!CanTakeInput())
        {
            return false;
        }
        Pointer(false);
        if (clickHandler != null)
        {
            clickHandler(this);
        }
        return true;
    }

    // Host side: Press then Release.
    public bool Tap()
    {
        return Press() && Release();
    }

    void Pointer(bool down)
    {
        if (inputHandler != null)
        {
            POINTER_INFO ptr = new POINTER_INFO();
            ptr.targetObj = this;
            ptr.active = down;
            inputHandler(ref ptr);
        }
    }

    bool CanTakeInput()
    {
        if (!gameObject.activeInHierarchy || !controlIsEnabled)
        {
            return false;
        }
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null && !panel.isShown)
            {
                return false;
            }
        }
        return true;
    }
}
