using UnityEngine;

/// <summary>
/// The settings panel of the pause menu: vibration on hits, reset of the saved game, back.
/// </summary>
public class Site : MonoBehaviour
{
    public static bool isShock;
    UIStateToggleBtn shockBut;

    void Start()
    {
        isShock = PlayerPrefs.GetInt("isShock", 0) == 1;
        UIButton[] buts = GetComponentsInChildren<UIButton>();
        for (int i = 0; i < buts.Length; i++)
        {
            buts[i].SetValueChangedDelegate(Listener);
            if (buts[i].name == "ShockBut")
            {
                shockBut = (UIStateToggleBtn)buts[i];
            }
        }
        ShowShock();
    }

    void Listener(IUIObject obj)
    {
        MusicManager.Instance.PlaySpe("按键_响应声效");
        switch (obj.name)
        {
            case "ShockBut":
                isShock = !isShock;
                PlayerPrefs.SetInt("isShock", isShock ? 1 : 0);
                PlayerPrefs.Save();
                ShowShock();
                break;
            case "ResetBut":
                // GameMenu handles the yes/no panel's buttons.
                GameMenu.GetGameMenu().WarnUIM.BringIn("YesOrNoPanel");
                break;
            case "SiteBackBut":
                GameMenu.GetGameMenu().GameUIManager.BringIn("GameMenu");
                break;
        }
    }

    // State 0 on, 1 off.
    void ShowShock()
    {
        if (shockBut != null)
        {
            shockBut.SetState(isShock ? 0 : 1);
        }
    }
}
