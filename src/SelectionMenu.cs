using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the selected level index as static state. Every assignment clamps it to 0..29, copies the
/// matching level into GameController.currentLevel, stores it in GameSettings and raises
/// onLevelChanged, even when the value has not changed. Start restores the saved selection, moves
/// the scroller to it and may show the rating window. The load methods count a start and load the
/// scene named after the index.
/// </summary>
public class SelectionMenu : MonoBehaviour {

    public LevelScroll lscroll;
    public RectTransform levelsContent;
    static int selectedLevel = 0;

    public GameObject RateWindow;

    public delegate void OnLevelChangedDelegate();
    public static event OnLevelChangedDelegate onLevelChanged;

    public static int SelectedLevel
    {
        get
        {
            return selectedLevel;
        }
        set
        {

            // Example: 31 becomes 29 and -1 becomes 0.
            if (value < 0)
            {
                selectedLevel = 0;
            }
            else if (value > 29)
            {
                selectedLevel = 29;
            }
            else
            {
                selectedLevel = value;
            }
            GameController.gameController.currentLevel = GameController.gameController.levels[selectedLevel];
            GameSettings.SelectedLevel = selectedLevel;

            if (onLevelChanged != null)
                onLevelChanged();

        }
    }

    // Use this for initialization
    void Start() {
        SelectedLevel = GameSettings.SelectedLevel;
        lscroll.ChangeTargetPos();

        // The prompt appears only while Rated is 0; Rate and DontAskAgain set it to 1, and
        // AskLater moves the threshold 10 starts further on.
        if (GameSettings.Rated == 0)
        {
            if (GameSettings.NumberOfStarts >= GameSettings.StartsToAsk)
            {
                RateWindow.SetActive(true);
            }
        }

    }

    public void LoadLevel() {

        GameSettings.NumberOfStarts++;
        GameController.isKeyMode = false;
        // The scene name is the index itself, so level 4 loads the scene named "4".
        SceneManager.LoadScene(selectedLevel.ToString());
    }

    public void LoadLevelKeyMode()
    {
        GameSettings.NumberOfStarts++;
        // The static flag is set before loading so the next scene can read which mode was chosen.
        GameController.isKeyMode = true;
        SceneManager.LoadScene(selectedLevel.ToString());
    }

    public void AskLater()
    {
        GameSettings.StartsToAsk += 10;
        RateWindow.SetActive(false);
    }

    public void Rate()
    {
        GameSettings.Rated = 1;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.EltaFen.MazePlanet3D");
        RateWindow.SetActive(false);
    }

    public void DontAskAgain()
    {
        GameSettings.Rated = 1;
        RateWindow.SetActive(false);
    }
}
