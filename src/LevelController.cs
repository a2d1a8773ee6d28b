/*
 * Runs a single level. Awake finds the level's UI and scene objects by tag and child name, spawns
 * the current ball above the start point, prepares either key mode or a trigger sphere at the
 * finish, and applies the saved steering mode. During play it handles pause, steering changes and
 * saving the camera slider. AtFinish and KeyModeSuccess raise onFinish, write best times and stars
 * into GameController's save data, show a result window, block the ball and save; each method that
 * loads another scene destroys the banner and interstitial first. LevelData is a plain
 * serializable record of a level's results.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class LevelController : MonoBehaviour
{
    public delegate void OnFinishDelegate();

    /// <summary>
    /// Static, so it is shared across instances and scene loads, and handlers stay attached until
    /// removed. It is raised before any result is written.
    /// </summary>
    public static event OnFinishDelegate onFinish;

    MeshRenderer startPoint;
    MeshRenderer endPointRenderer;
    GameObject UI_1;
    GameObject UI_2;
    GameObject player;
    GameObject JoyObject;
    GameObject endPointObject;
    GameObject startPointObject;
    GameObject path;
    GameObject pauseBtn;
    Image joyToggle;
    Ball ball;
    Slider cameraSlider;
    Text timeDisplayTxt;
    GameObject finishBox;
    GameObject backFlashImg;
    GameObject backFlashImgTwo;
    GameObject stars;
    GameObject newImg;
    GameObject bestImg;
    GameObject pauseWindow;
    GameObject key;
    GameObject keyHole;
    GameObject keyModeTimer;
    GameObject keyModeInfo;
    GameObject keyModeFailureW;
    GameObject keyModeSuccessW;
    int pathLayer = 8;
    public LayerMask LM;
    public Sprite tiltS;
    public Sprite joyS;
    private Animation keyModeInfoAnim;

    /// <summary>
    /// Set by KeyModeFailure; after that, KeyModeSuccess and KeyModeInfo do nothing. Nothing here
    /// clears it; reloading the scene brings a new controller.
    /// </summary>
    bool keyModeFailure;

    MusicVolumeChanger musicChanger;
    RectTransform JoyRectTrans;
    Joystic joystic;

    public bool isKeyCollected, justCenter;
    private BannerView bv;
    private string interUnitId = "YOUR_LEVEL_INTERSTITIAL_AD_UNIT_ID";
    private string banUnitId = "YOUR_LEVEL_BANNER_AD_UNIT_ID";
    public InterstitialAd interstitial;

    void Awake()
    {
        UI_1 = GameObject.FindGameObjectWithTag("UI_1"); UI_2 = GameObject.FindGameObjectWithTag("UI_2");
        finishBox = UI_1.transform.FindChild("FinishWindow").gameObject; backFlashImg = UI_2.transform.FindChild("BackShine").gameObject; backFlashImgTwo = UI_2.transform.FindChild("BackShineTwo").gameObject;
        stars = finishBox.transform.FindChild("stars").gameObject; newImg = finishBox.transform.FindChild("new").gameObject; bestImg = finishBox.transform.FindChild("best").gameObject;
        pauseWindow = UI_1.transform.FindChild("Pause").gameObject;
        // FindGameObjectWithTag only returns active objects, so the key, key hole and pause button
        // must start active in the scene; Awake then turns them on or off by mode.
        key = GameObject.FindGameObjectWithTag("Key");
        keyHole = GameObject.FindGameObjectWithTag("KeyHole");
        keyModeTimer = UI_1.transform.FindChild("timer").gameObject;
        keyModeInfo = UI_1.transform.FindChild("keymodeInfo").gameObject;
        keyModeFailureW = UI_1.transform.FindChild("keyModeFailure").gameObject;
        keyModeSuccessW = UI_1.transform.FindChild("keyModeSuccess").gameObject;


        // Pobieram wszystkie creepy(obiekty z tagiem Path),i sciezke startowa(StartPoint), ustawiam ich layer na 8, aby kiedy stworze obiekt słuzacy do sprawdzania, czy kula spadła,
        //ignorowac warstwe 8, bo inaczej kula cały czas bedzie mysleala, ze nie spadla. 
        foreach(GameObject path in GameObject.FindGameObjectsWithTag("Path"))
        {
            path.layer = pathLayer;
        }

        startPointObject = GameObject.FindGameObjectWithTag("StartPoint");
        startPointObject.layer = pathLayer;
        startPoint = startPointObject.GetComponent<MeshRenderer>();
        GameObject endPointSet = GameObject.FindGameObjectWithTag("EndPoint");
        endPointRenderer = endPointSet.GetComponent<MeshRenderer>();
        musicChanger = GameObject.FindGameObjectWithTag("LvlMusic").GetComponent<MusicVolumeChanger>();

        //ladowanie piłki
        player = 
            (GameObject)Instantiate(GameController.gameController.currentBall.prefab, startPoint.bounds.center * 1.05f, Quaternion.identity);

        pauseBtn = GameObject.FindGameObjectWithTag("PauseBtn");
        pauseBtn.SetActive(true);
        // keyModeInfoAnim is only assigned in this branch, so KeyModeInfo must only be called in
        // key mode.
        if (GameController.isKeyMode)
        {
            keyModeInfo.SetActive(true);
            keyModeInfoAnim = keyModeInfo.GetComponent<Animation>();
            keyHole.SetActive(true);
            key.SetActive(true);
            keyModeTimer.SetActive(true);
        }
        else
        {
            keyHole.SetActive(false);
            key.SetActive(false);
            keyModeTimer.SetActive(false);

            // Outside key mode the finish is a trigger sphere at the centre of the end point's
            // bounds, and EndPoint reports back through lc.
            endPointObject = new GameObject("Finish Line");
            endPointObject.transform.position = endPointRenderer.bounds.center;
            SphereCollider col = endPointObject.AddComponent<SphereCollider>();
            // The radius is 80% of the ball's world radius, divided by the new object's x scale,
            // which is 1; e.g. collider radius 0.5 at scale 2 gives 0.8. Only the x scales are
            // used.
            col.radius = (player.GetComponent<SphereCollider>().radius * player.transform.localScale.x) / endPointObject.transform.localScale.x * 0.8f;
            col.isTrigger = true;

            EndPoint endP = endPointObject.AddComponent<EndPoint>();
            endP.lc = this;
        }

        timeDisplayTxt = finishBox.GetComponentInChildren<Text>();

        joyToggle = GameObject.FindGameObjectWithTag("CameraToggle").GetComponent<Image>();

        cameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        cameraSlider.onValueChanged.AddListener((float a) => { SaveSliderValue(); });
        // A saved value of 0 or less leaves the slider at its scene default.
        if (GameSettings.SliderValue > 0)
            cameraSlider.value = GameSettings.SliderValue;

        JoyObject = GameObject.FindGameObjectWithTag("Joystick");
        JoyRectTrans = JoyObject.GetComponent<RectTransform>();
        joystic = JoyObject.GetComponent<Joystic>();

        if (player != null)
        {
            ball = player.GetComponent<Ball>();
        }

        // 0 and any unknown value put the joystick on the right, 2 puts it on the left, and 1
        // switches to tilt. Equal min and max anchors pin the joystick at 17% or 83% of the width
        // and 28% of the height, then its start position is reset. A negative x scale mirrors the
        // toggle icon.
        switch(GameSettings.Control){
            case 2:
                JoyObject.SetActive(true);
                ball.joysticOn = true;
                joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
                JoyRectTrans.anchorMin = new Vector2(0.17f, 0.28f);
                JoyRectTrans.anchorMax = new Vector2(0.17f, 0.28f);
                JoyRectTrans.anchoredPosition = Vector3.zero;
                joystic.ResetStartPosition();
                joyToggle.sprite = tiltS;
                break;
            case 1:
                JoyObject.SetActive(false);
                ball.joysticOn = false;
                ball.CalibrateAccelerometer();
                joyToggle.sprite = joyS;
                joyToggle.rectTransform.localScale = new Vector3(0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
                break;
            default:
                JoyObject.SetActive(true);
                ball.joysticOn = true;
                joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
                JoyRectTrans.anchorMin = new Vector2(0.83f, 0.28f);
                JoyRectTrans.anchorMax = new Vector2(0.83f, 0.28f);
                JoyRectTrans.anchoredPosition = Vector3.zero;
                joystic.ResetStartPosition();
                joyToggle.sprite = joyS;
                break;
        }
    }

    public void CalibrateInput()
    {
            ball.CalibrateAccelerometer();
    }

    /// <summary>
    /// Cycles 0 to 2 to 1 and back to 0, that is right joystick, left joystick, tilt. Each branch
    /// must stay in step with the matching case in Awake, which applies the saved mode at load.
    /// </summary>
    public void ChangeSteering()
    {
        if(GameSettings.Control == 2)
        {
            GameSettings.Control = 1;
            JoyObject.SetActive(false);
            ball.joysticOn = false;
            ball.CalibrateAccelerometer();
            joyToggle.sprite = joyS;
            joyToggle.rectTransform.localScale = new Vector3(0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
        }
        else if(GameSettings.Control == 0)
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            GameSettings.Control = 2;
            joyToggle.sprite = tiltS;
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            joystic.ResetStartPosition();
        }
        else
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            GameSettings.Control = 0;
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            joystic.ResetStartPosition();
            joyToggle.sprite = joyS;
        }
    }

    void Start()
    {

        // Time.timeScale survives scene loads, so a scene loaded while Pause had set it to 0 would
        // otherwise stay frozen.
        Time.timeScale = 1f;
        CreateInter();
        CreateBanner();
    }

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
            Pause();
    }

    public void AtFinish()
    {
        musicChanger.fadeOut = true;
        if (onFinish != null)
            onFinish();
        // A bestTime of 0 means no record yet: the first finish is stored without the new/best
        // badges, and later ones are stored only when strictly faster.
        float score = Time.timeSinceLevelLoad;
        if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime == 0)
        {
            GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime = score;
        }
        else
        {
            if (score < GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime = score;
                backFlashImgTwo.SetActive(true);
                newImg.SetActive(true);
                bestImg.SetActive(true);
            }
        }

        // Stars by goal time g: up to g gives 3, up to 2g gives 2, up to 3g gives 1, and slower
        // gives 0; e.g. g = 30 s and a 45 s run earn 2. The stored count only ever rises.
        int starCount = 0;
        if (score <= GameController.gameController.currentLevel.goalTime)
        {
            starCount = 3;
        }
        else if (score > GameController.gameController.currentLevel.goalTime && score <= GameController.gameController.currentLevel.goalTime * 2)
        {
            starCount = 2;
        }
        else if (score > GameController.gameController.currentLevel.goalTime * 2 && score <= GameController.gameController.currentLevel.goalTime * 3)
        {
            starCount = 1;
        }

        if (starCount > GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].levelStars)
        {
            GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].levelStars = starCount;
        }

        // The bounds test uses the level's id while the lookup uses SelectedLevel + 1, so ids must
        // match array indexes. levelStars is written before this reads NumberOfStars. With enough
        // stars the next button (child 0) becomes clickable; otherwise its first child shows
        // have/need, e.g. "12/15".
        if (GameController.gameController.levels[SelectionMenu.SelectedLevel].id + 1 < GameController.gameController.levels.Length)
        {  
            if (GameController.gameController.NumberOfStars >= GameController.gameController.levels[SelectionMenu.SelectedLevel + 1].starsToUnlock)
            {
                finishBox.transform.GetChild(0).transform.gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                finishBox.transform.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(true);
                finishBox.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GameController.gameController.NumberOfStars + "/" + GameController.gameController.levels[SelectionMenu.SelectedLevel + 1].starsToUnlock;
            }
        }

        // Lights the first starCount star slots by activating each slot's first child, so stars
        // needs at least three children.
        for (int i = 0; i < starCount; i++)
        {
            stars.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        // The listener is removed first, so raising the slider to its new maximum pulls the camera
        // back without saving that value over the player's camera setting.
        cameraSlider.onValueChanged.RemoveAllListeners();
        cameraSlider.maxValue += 1.0f;
        cameraSlider.value = cameraSlider.maxValue;
        HideUi();
        backFlashImg.SetActive(true);
        finishBox.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(displayScore(score));
        ball.blocked = true;
        GameController.gameController.SaveGame();
    }

    /// <summary>
    /// Counts the shown time up from 0 in steps of scoreTime * deltaTime, so it takes about one
    /// second whatever the score; e.g. 42 s at 60 fps adds 0.7 s per frame. The loop ends only when
    /// MoveTowards lands exactly on scoreTime, and a score of 0 never writes the text. It stalls
    /// while timeScale is 0, because deltaTime is 0.
    /// </summary>
    IEnumerator displayScore(float scoreTime)
    {
        float speed = 0;
        float valueShow = 0;
        while (valueShow != scoreTime)
        {
            speed = scoreTime * Time.deltaTime;
            valueShow = Mathf.MoveTowards(valueShow, scoreTime, speed);
            timeDisplayTxt.text = StringConverter.TimeToMinutesAndSeconds(valueShow);
            yield return null;
        }
    }

    /// <summary>
    /// Level scenes are named by their index, so level 3 loads scene "3".
    /// </summary>
    public void RestartLevel()
    {
        destroyAds();
        SceneManager.LoadScene(SelectionMenu.SelectedLevel.ToString());
    }
    public void GoToMainMenu()
    {
        destroyAds();
        SceneManager.LoadScene("Main");
    }
    public void NextLevel()
    {
        destroyAds();
        SelectionMenu.SelectedLevel++;
        SceneManager.LoadScene(SelectionMenu.SelectedLevel.ToString());
    }

    public void Pause()
    {
        // Pausing is ignored once any result window is up, so Escape cannot hide it.
        if (!finishBox.activeSelf && !keyModeSuccessW.activeSelf && !keyModeFailureW.activeSelf)
        {
            if (pauseWindow.activeSelf)
            {
                // Resuming restores time, the controls and the hidden banner, and recalibrates the
                // accelerometer even in joystick mode.
                Time.timeScale = 1f;
                pauseWindow.SetActive(false);
                ShowUi();
                bv.Hide();
                ball.CalibrateAccelerometer();
            }
            else
            {
                // Time stops while paused, and the banner is shown only then.
                Time.timeScale = 0f;
                pauseWindow.SetActive(true);
                HideUi();
                
                bv.Show();
            }
        }
    }

    public void KeyModeFailure()
    {
        // Nothing is saved on failure; the flag makes a later success call do nothing.
        keyModeFailure = true;
        keyModeFailureW.SetActive(true);
        HideUi();
        ball.blocked = true;
        musicChanger.fadeOut = true;
    }

    public void KeyModeSuccess()
    {
        if (!keyModeFailure)
        {
            musicChanger.fadeOut = true;
            if (onFinish != null)
                onFinish();
            keyModeTimer.SetActive(false);
            key.SetActive(false);
            keyHole.SetActive(false);
            // The key-mode star is set once and never lowered. The best key time follows the same
            // 0-means-none rule as bestTime, but shows no badges, no finish box and no score
            // count-up.
            if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].keyModeStar <= 0)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].keyModeStar = 1;
            }
            float score = Time.timeSinceLevelLoad;
            if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime == 0)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime = score;
            }
            else
            {
                if (score < GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime)
                {
                    GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime = score;
                }
            }
            // Same listener removal and camera pull-back as in AtFinish.
            cameraSlider.onValueChanged.RemoveAllListeners();
            cameraSlider.maxValue += 1.0f;
            cameraSlider.value = cameraSlider.maxValue;
            HideUi();
            backFlashImg.SetActive(true);
            ball.blocked = true;
            keyModeSuccessW.SetActive(true);
            GameController.gameController.SaveGame();
        }
    }

    public void KeyModeInfo()
    {
        if (!keyModeFailure)
        {
            keyModeInfoAnim.Play();
        }
    }

    /// <summary>
    /// Hides the in-level controls. ShowUi turns the joystick back on only while the ball steers by it.
    /// </summary>
    void HideUi()
    {
        cameraSlider.gameObject.SetActive(false);
        JoyObject.SetActive(false);
        joyToggle.gameObject.SetActive(false);
        pauseBtn.SetActive(false);
    }

    void ShowUi()
    {
        
        cameraSlider.gameObject.SetActive(true);
        JoyObject.SetActive(ball.joysticOn);
        joyToggle.gameObject.SetActive(true);
        pauseBtn.SetActive(true);
    }

    void SaveSliderValue()
    {
        // Called through the Awake listener, which discards the event's value; this reads the
        // slider directly.
        GameSettings.SliderValue = cameraSlider.value;
    }

    void CreateInter()
    {
        this.interstitial = new InterstitialAd(interUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }
    public void ShowInter()
    {
        
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    void CreateBanner()
    {
        // The banner is requested at the bottom of the screen and hidden at once; Pause shows it
        // only while the game is paused.
        this.bv = new BannerView(banUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        this.bv.LoadAd(request);
        bv.Hide();
    }

    public void destroyAds()
    {
        // Both ads are made in Start, so this needs Start to have run.
        this.bv.Destroy();
        this.interstitial.Destroy();
    }

    void OnDisable()
    {
        // Stops displayScore if the controller is disabled partway through the count.
        StopAllCoroutines();
    }
}

/// <summary>
/// Serializable record of one level's results; the constructor's stars argument fills timeStars.
/// </summary>
[System.Serializable]
public struct LevelData
{
    public string name;
    public float bestTime;
    public int timeStars;
    public int keyModeStar;

    public LevelData(string name, float bestTime, int stars, int keyStar)
    {
        this.name = name;
        this.bestTime = bestTime;
        this.timeStars = stars;
        this.keyModeStar = keyStar;
    }
}
