/*
 * Shows the selected level's info panel: its name, earned stars, key-mode star, best time and the
 * play and key-mode buttons. UpdateInfo runs on SelectionMenu.onLevelChanged and
 * StarsCounter.onStarsValueUpdate and refreshes the text and stars. Each frame, Update reads
 * LevelScroll's position and its static velocity and dragging flags. It shows the play window only
 * when the scroll has settled near the selected level and enough stars are held to unlock it. Each
 * time the panel reappears, the best time counts up from zero over about one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoUi : MonoBehaviour {

    public Text bestTime, planetName, playWindowPlanetName;

    public GameObject[] levelStars, playWindowLevelStars;

    /// <summary>
    /// Gap in local x units between the scroll content and the resting spot of the level shown,
    /// recomputed every frame.
    /// </summary>
    float diff;

    public Button playButton;

    public GameObject keyModeStar, playWindowKeyModeStar, bestTimeWindow, keyModeWindow;

    Level level;

    public GameObject playWindow, playWindowDis, starsWindow, nameWindow;

    LevelSaveData levelSD;

    /// <summary>
    /// Best time currently on screen; it climbs toward levelSD.bestTime and goes back to 0 whenever
    /// the panel hides, so the count restarts.
    /// </summary>
    float valueShow = 0;

    public LevelScroll ls;

    public RectTransform rt;

    /// <summary>
    /// Set in Start, so only enables after the first one reset the panel.
    /// </summary>
    bool canAnimateAgain;

    Button playKeyModeBtn;
    Text[] playKeyModeTxts;
    Image playKeyModeImg;

    /// <summary>
    /// Awake runs before OnEnable and Start, and both of those call DisableKeyModeButton, which
    /// needs these cached components.
    /// </summary>
    private void Awake()
    {
        playKeyModeBtn = keyModeWindow.GetComponent<Button>();
        playKeyModeTxts = keyModeWindow.GetComponentsInChildren<Text>();
        playKeyModeImg = keyModeWindow.GetComponent<Image>();
    }

    void Start () {

        // Static events keep a reference to this object, so OnDestroy removes both handlers.
        SelectionMenu.onLevelChanged += UpdateInfo;
        StarsCounter.onStarsValueUpdate += UpdateInfo;

        // level and levelSD use the same index, so both arrays must have an entry for
        // SelectedLevel.
        level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
        levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];

        playWindow.SetActive(false);
        playButton.interactable = false;
        playWindowDis.SetActive(true);
        starsWindow.SetActive(false); 
        nameWindow.SetActive(false);

        keyModeStar.transform.parent.gameObject.SetActive(false);
        bestTimeWindow.SetActive(false);
        DisableKeyModeButton();
        canAnimateAgain = true;
        valueShow = 0;
	}

    void OnEnable()
    {
        // On the first enable this runs before Start while the flag is still false, so only later
        // re-enables reset the panel to hidden.
        if (canAnimateAgain)
        {
            level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
            levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];

            playWindow.SetActive(false);
            playButton.interactable = false;
            playWindowDis.SetActive(true);
            starsWindow.SetActive(false);
            nameWindow.SetActive(false);

            keyModeStar.transform.parent.gameObject.SetActive(false);
            bestTimeWindow.SetActive(false);
            DisableKeyModeButton();
            canAnimateAgain = true;
            valueShow = 0;
        }
    }
	
	void Update () {

        // Example: if oneLevelDistance were 500 and levelsContentAdjust 100, level 2 rests at
        // 1100; with the content at x = -1150, diff is 50, inside the 100 limit.
        diff = Mathf.Abs(rt.localPosition.x) - Mathf.Abs(ls.ChangeLevelNumberToPosition(level.id));

        // Hide when the content is at or right of 0 (as at its off-screen start), the level is
        // locked, the list is coasting after release, or it is more than 100 units from this
        // level.
        if (rt.localPosition.x >= 0 || GameController.gameController.NumberOfStars < level.starsToUnlock || (Mathf.Abs(LevelScroll.velocity) > 0 && !LevelScroll.dragging) || Mathf.Abs(diff) > 100) {

            playWindow.SetActive(false);
            playWindowDis.SetActive(true);
            playButton.interactable = false;
            starsWindow.SetActive(false);
            nameWindow.SetActive(false);

            keyModeStar.transform.parent.gameObject.SetActive(false);
            bestTimeWindow.SetActive(false);
            DisableKeyModeButton();
            valueShow = 0;

        }
        else
        {
            playButton.interactable = true;
            playWindow.SetActive(true);
            playWindowDis.SetActive(false);
            starsWindow.SetActive(true);
            nameWindow.SetActive(true);

            keyModeStar.transform.parent.gameObject.SetActive(true);
            
            // A bestTime above 0 means the level has a recorded time; the key-mode button is
            // enabled only then.
            if (levelSD.bestTime > 0)
            {
                EnableKeyModeButton();
                bestTimeWindow.SetActive(true);
                // The step is bestTime times the frame time, so the count takes about one second
                // whatever the size. Example: bestTime 90 with 0.02 s frames gives 1.8 per frame,
                // or 50 frames.
                float speed = levelSD.bestTime * Time.deltaTime;
                valueShow = Mathf.MoveTowards(valueShow, levelSD.bestTime, speed);
                bestTime.text = StringConverter.TimeToMinutesAndSeconds(valueShow);
            }
            else
            {
                DisableKeyModeButton();
                bestTimeWindow.SetActive(false);
                valueShow = 0;
            }
           
        }

    }

    public void UpdateInfo()
    {
        level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
        levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];

        // For a locked level nothing is refreshed, and the previous level's stars and name stay.
        if (GameController.gameController.NumberOfStars >= level.starsToUnlock)
        {
            // All stars are hidden first and then the first levelStars of them are shown. Both
            // arrays must be at least as long as levelStars, and the saved count must not exceed
            // it.
            for (int i = 0; i < levelStars.Length; i++)
            {
                levelStars[i].SetActive(false); 
                playWindowLevelStars[i].SetActive(false); 
            }

            for (int i = 0; i < levelSD.levelStars; i++)
            {
                levelStars[i].SetActive(true);
                playWindowLevelStars[i].SetActive(true);
            }

            planetName.text = level.name;
            playWindowPlanetName.text = level.name;

            if (levelSD.bestTime > 0)
            {
                // Turning the object off and on makes its components go through disable and enable
                // again, even if it was already active.
                if (levelSD.keyModeStar == 1)
                {
                    keyModeStar.SetActive(false);
                    keyModeStar.SetActive(true);
                   
                    playWindowKeyModeStar.SetActive(false);
                    playWindowKeyModeStar.SetActive(true);
                }
                else
                {
                    keyModeStar.SetActive(false);
                    playWindowKeyModeStar.SetActive(false);
                }

            }
            else
            {
                keyModeStar.SetActive(false);
                playWindowKeyModeStar.SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        SelectionMenu.onLevelChanged -= UpdateInfo;
        StarsCounter.onStarsValueUpdate -= UpdateInfo;
    }

    void DisableKeyModeButton()
    {
        // Needs at least two Text children under keyModeWindow: the first is greyed and the second
        // is shown in white.
        playKeyModeBtn.interactable = false;
        playKeyModeImg.color = Color.gray;
        playKeyModeTxts[0].color = Color.grey;
        playKeyModeTxts[1].color = Color.white;
    }

    void EnableKeyModeButton()
    {
        playKeyModeBtn.interactable = true;
        playKeyModeImg.color = Color.white;
        playKeyModeTxts[0].color = Color.white;
        // Color.clear hides the second text while the button is usable.
        playKeyModeTxts[1].color = Color.clear;
    }

}
