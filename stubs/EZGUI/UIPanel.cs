// UI plug-in stand-in: a panel that is brought in (shown) and dismissed.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public bool isShown;
    public bool deactivateAllOnDismiss;

    public void BringIn()
    {
        gameObject.active = true;
        isShown = true;
    }

    public void Dismiss()
    {
        isShown = false;
        if (deactivateAllOnDismiss)
        {
            gameObject.active = false;
        }
    }
}
