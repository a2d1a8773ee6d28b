/*
 * Runs the main menu scene. It shows or restores the main menu panels through the Animation
 * component, closes the play window or returns to the main menu on Escape, and keeps one
 * interstitial ad from Start until the menu quits or is destroyed.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GameMenu : MonoBehaviour
{
    Animation anim;
    public GameObject mainMenu;
    public GameObject levelSelect;
    public GameObject starShopWindow;
    public GameObject playWindow;
    public GameObject btm;
    public GameObject top;
    public GameObject levelinfo;
    private InterstitialAd interstitial;
    private string adUnitId = "YOUR_MENU_INTERSTITIAL_AD_UNIT_ID";

    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
        mainMenu.SetActive(true);
        levelSelect.SetActive(false);
    }

    void Start()
    {
        // Time.timeScale survives scene loads, and a level's pause sets it to 0, so the menu
        // resets it here.
        Time.timeScale = 1f;
        CreateInter();
        // The flag is cleared here, so only the first menu visit plays MainShow; later visits run
        // MainHide backwards from time 0 instead.
        if (GameController.isFirstPlay)
        {
            GameController.isFirstPlay = false;
            ShowMainMenu();
        }
        else
        {
            anim["MainHide"].speed = -1;
            anim["MainHide"].time = 0;
            anim.Play("MainHide");
        }
    }

    public void ShowMainMenu()
    {
        mainMenu.SetActive(true);
        levelSelect.SetActive(false);
        anim["MainShow"].speed = 1;
        anim["MainShow"].time = 0;
        anim.Play("MainShow");
    }

    public void HideMainMenu()
    {
        anim["MainHide"].speed = -1; //start at the end going in reverse
        anim["MainHide"].time = anim["MainHide"].length; //start at the end going in reverse
        anim.Play("MainHide");
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape closes the play window first and restores the panels it covered; otherwise it
            // returns to the main menu, and it does nothing if the main menu is already open.
            if (playWindow.activeSelf)
            {
                playWindow.SetActive(false);
                btm.SetActive(true);
                top.SetActive(true);
                levelinfo.SetActive(true);
            }
            else if (!mainMenu.activeSelf)
                ShowMainMenu();
        }
        // The interstitial shows as soon as it finishes loading, unless the star shop is open.
        // Closing the shop requests a new ad.
        if (!starShopWindow.activeSelf)
            if (this.interstitial.IsLoaded())
            {
                ShowInter();
            }

    }
    public void ExitGame()
    {
        destroyAds();
        Application.Quit();
    }

    void CreateInter()
    {
        this.interstitial = new InterstitialAd(adUnitId);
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

    public void ShowStarShop()
    {
        starShopWindow.SetActive(true);
    }
    public void CloseStarShop()
    {
        // The old ad is destroyed before a new one is made, since CreateInter overwrites the
        // interstitial field.
        starShopWindow.SetActive(false);
        destroyAds();
        CreateInter();
    }

    public void destroyAds()
    {
        this.interstitial.Destroy();
    }

    void OnDestroy()
    {
        destroyAds();
    }
}
