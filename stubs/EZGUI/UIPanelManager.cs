// UI plug-in stand-in: shows one of its child panels at a time.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    public UIPanel CurrentPanel;

    public void BringIn(string childPanelName)
    {
        // Walked by hand: dismissed panels may be inactive, which GetComponentsInChildren skips.
        UIPanel panel = FindPanel(transform, childPanelName);
        if (panel == null)
        {
            Debug.LogWarning("UIPanelManager " + name + ": no panel named " + childPanelName);
            return;
        }
        // Here the old panel is dismissed and the new one brought in at once, whereas EZGUI plays
        // their transitions.
        Dismiss();
        panel.BringIn();
        CurrentPanel = panel;
    }

    public void Dismiss()
    {
        if (CurrentPanel != null)
        {
            CurrentPanel.Dismiss();
        }
        CurrentPanel = null;
    }

    UIPanel FindPanel(Transform t, string panelName)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            UIPanel panel = child.GetComponent<UIPanel>();
            if (panel != null && child.name == panelName)
            {
                return panel;
            }
            panel = FindPanel(child, panelName);
            if (panel != null)
            {
                return panel;
            }
        }
        return null;
    }
}
