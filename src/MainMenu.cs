/*
 * Registers itself as the static instance on Start, wires only the child buttons named AboutBut
 * and HelpBut to Listener, then brings in its panel; a press plays the button sound and opens the
 * shared About_and_Help panel.
 */
using UnityEngine;

/// <summary>
/// The menu scene's main panel ("MainMenuPanel", the object it sits on), with the About and Help
/// buttons.
/// </summary>
public class MainMenu : MonoBehaviour
{
    static MainMenu mainMenu;
    public UIPanelManager MenuUIManager;

    /// <summary>
    /// Null until this behaviour's Start has run.
    /// </summary>
    public static MainMenu getMainMenu()
    {
        return mainMenu;
    }

    void Start()
    {
        mainMenu = this;
        UIButton[] buts = GetComponentsInChildren<UIButton>();
        for (int i = 0; i < buts.Length; i++)
        {
            if (buts[i].name == "AboutBut" || buts[i].name == "HelpBut")
            {
                buts[i].SetValueChangedDelegate(Listener);
            }
        }
        BrMainMenu();
    }

    void Listener(IUIObject obj)
    {
        MusicManager.Instance.PlaySpe("按键_响应声效");
        switch (obj.name)
        {
            case "AboutBut":
                // The About button passes true and the Help button false to the same
                // About_and_Help panel.
                About_and_Help.getA_and_H().BrA_and_H(true);
                break;
            case "HelpBut":
                About_and_Help.getA_and_H().BrA_and_H(false);
                break;
        }
    }

    public void BrMainMenu()
    {
        MenuUIManager.BringIn("MainMenuPanel");
    }
}
