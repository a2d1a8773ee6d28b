using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameMenu gameMenu;
    public GameObject settingsWindow;

    /// <summary>
    /// Unity does not call a method named OnEnabled, so this runs only if invoked explicitly.
    /// </summary>
    void OnEnabled()
    {
        gameMenu.ShowMainMenu();
    }

    public void ShowSettings()
    {
        settingsWindow.SetActive(true);
    }

    public void CloseSettings()
    {
        settingsWindow.SetActive(false);
    }

}
