using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameMenu gameMenu;
    public GameObject settingsWindow;

    /// <summary>
    /// Shows the main menu whenever this object is enabled.
    /// </summary>
    void OnEnable()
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
