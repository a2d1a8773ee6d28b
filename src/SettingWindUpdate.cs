using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the settings window's buttons and sliders match GameSettings. Update is public, so it runs
/// every frame and also right after each Change handler writes a setting, which keeps the controls
/// current at once. Awake caches the Image and Slider components that Update writes to, and Start
/// applies them once. ChangeLang steps GameSettings.Language through a fixed cycle of language
/// names.
/// </summary>
public class SettingWindUpdate : MonoBehaviour {


    public GameObject window, hBtn, lBtn, jBtn, jBtnL, tBtn, mBtn, sBtn;
    public Sprite gA, gD, jBtnA, jBtnD, tBtnA, tBtnD;
    Image hBtnImg, lBtnImg, jBtnImg, jBtnLImg, tBtnImg;
    Slider mSlider, sSlider;

    void Start()
    {
        Update();
    }


    void Awake()
    {
        hBtnImg = hBtn.GetComponent<Image>();
        lBtnImg = lBtn.GetComponent<Image>();
        jBtnImg = jBtn.GetComponent<Image>();
        jBtnLImg = jBtnL.GetComponent<Image>();
        tBtnImg = tBtn.GetComponent<Image>();
        mSlider = mBtn.GetComponent<Slider>();
        sSlider = sBtn.GetComponent<Slider>();
    }

    public void Update()
    {

        // Graphics 0 gives hBtn the gA sprite and lBtn gD; any other value swaps them.
        if (GameSettings.Graphics == 0)
        {
            hBtnImg.sprite = gA;
            lBtnImg.sprite = gD;
        }
        else
        {
            hBtnImg.sprite = gD;
            lBtnImg.sprite = gA;
        }

        // Control 0 marks jBtn active, 1 marks tBtn active, and any other value marks jBtnL
        // active; the other two get their D sprites.
        if (GameSettings.Control == 0)
        {
            jBtnImg.sprite = jBtnA;
            jBtnLImg.sprite = jBtnD;
            tBtnImg.sprite = tBtnD;
        }
        else if(GameSettings.Control == 1)
        {
            jBtnImg.sprite = jBtnD;
            jBtnLImg.sprite = jBtnD;
            tBtnImg.sprite = tBtnA;
        }
        else
        {
            jBtnImg.sprite = jBtnD;
            jBtnLImg.sprite = jBtnA;
            tBtnImg.sprite = tBtnD;
        }
        

        // Sliders are written every frame, so they always show the stored settings.
        mSlider.value = GameSettings.Music;
        sSlider.value = GameSettings.Sound;

    }

    public void ChangeControl(int v)
    {
        GameSettings.Control = v;
        Update();
    }

    public void ChangeGraphics(int v)
    {
        GameSettings.Graphics = v;
        Update();
    }

    public void ChangeMusic(float v)
    {
        GameSettings.Music = v;
        Update();
    }

    public void ChangeSound(float v)
    {
        GameSettings.Sound = v;
        Update();
    }

    public void WindowClose() 
    { 
        // This hides the object holding this component, not the window field.
        gameObject.SetActive(false);

    }

    public void ChangeLang()
    {
        // Each name moves to the next one, and Polish wraps to English. Any name not in the cycle
        // also resets to English.
        switch (GameSettings.Language)
        {
            case "English":
                GameSettings.Language = "French";
                break;
            case "French":
                GameSettings.Language = "Ukrainian";
                break;
            case "Ukrainian":
                GameSettings.Language = "Italian";
                break;
            case "Italian":
                GameSettings.Language = "Spanish";
                break;
            case "Spanish":
                GameSettings.Language = "Portuguese";
                break;
            case "Portuguese":
                GameSettings.Language = "Russian";
                break;
            case "Russian":
                GameSettings.Language = "German";
                break;
            case "German":
                GameSettings.Language = "Chinese";
                break;
            case "Chinese":
                GameSettings.Language = "Polish";
                break;
            case "Polish":
                GameSettings.Language = "English";
                break;
            default:
                GameSettings.Language = "English";
                break;
        }

    }

}
