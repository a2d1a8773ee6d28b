/*
 * Builds the Main scene from code. It makes a GameController holding five balls, empty save data
 * and thirty levels, plus a menu camera and decorations. One canvas carries the menu sounds and
 * the GameMenu and MainMenu scripts. Under it come the main menu panel, the level list with its
 * planet carousel, info panel and play window, the ball carousel, and the shop, settings, rate and
 * loading windows, each handed to the script that drives it. Two clips on the canvas switch
 * between the menu and the level list when sampled.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The "Main" scene: the game controller, the menus, the level and ball carousels and the windows.</summary>
static class MainScene
{
    /// <summary>
    /// There is one cached ball asset per entry of ballNames below, so the two sizes must agree
    /// because BallPrefab indexes this array by ball id.
    /// </summary>
    static readonly GameObject[] ballPrefabs = new GameObject[5];

    /// <summary>A ball asset, outside any scene, as the level scenes instantiate it; later balls roll faster.</summary>
    static GameObject BallPrefab(int id)
    {
        // Because the static cache outlives the scene, rebuilding Main, for example through the
        // Logo button, reuses the same prefabs instead of making new ones.
        if (ballPrefabs[id] != null) return ballPrefabs[id];
        GameObject ball = ballPrefabs[id] = Engine.MakeAsset("Ball", typeof(SphereCollider), typeof(Rigidbody), typeof(Gravity), typeof(Ball));
        ball.tag = "Player";
        ball.GetComponent<Rigidbody>().drag = 1f;
        ball.GetComponent<Gravity>().gravityUpdateTime = 0.1f;
        // Speed grows by 2 per id: Classic, id 0, rolls at 10 and Gold, id 4, at 18.
        ball.GetComponent<Ball>().speed = 10 + 2 * id;
        return ball;
    }

    public static void Build()
    {
        string[] ballNames = { "Classic", "Marble", "Lava", "Ice", "Gold" };
        int[] ballStars = { 0, 5, 15, 30, 50 };
        GameController gc = Go("GameController", null, typeof(GameController)).GetComponent<GameController>();
        // Each ball's id equals its index in gc.balls, which the UiBall loop below also uses as
        // its id.
        gc.balls = ballNames.Select((n, i) => new BallsData { id = i, name = n, starsToUnlock = ballStars[i], prefab = BallPrefab(i) }).ToArray();
        // The save data gets 200 level slots, all null at first, with both numbers starting at
        // zero.
        gc.gamedata = new GameData(new LevelSaveData[200], 0, 0);
        // Level i is named Planet i + 1 and needs 2i stars. The last, id 29, is Planet 30 with 58
        // stars, goal time 78 and key mode goal time 156. Its thirty entries match the thirty
        // planets below and the thirty level scenes that Commands registers.
        gc.levels = Enumerable.Range(0, 30).Select(i => new Level { id = i, name = "Planet " + (i + 1), starsToUnlock = i * 2, goalTime = 20 + 2 * i, keyModeGoalTime = 40 + 4 * i }).ToArray();

        Go("MainCamera", null, typeof(Camera), typeof(MenuCamera)).tag = "MainCamera";
        Decorations();

        GameObject canvas = Ui("Menu", null, 640, 360, typeof(MenuSounds), typeof(GameMenu), typeof(MainMenu));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        Transform root = canvas.transform;
        MenuSounds sounds = canvas.GetComponent<MenuSounds>();
        // All four sounds are AudioSources on the canvas itself, each with its own silent clip.
        sounds.menuSound = Audio(canvas, "menu");
        sounds.starColl = Audio(canvas, "star");
        sounds.btnClick = Audio(canvas, "click");
        sounds.menuScroll = Audio(canvas, "scroll");
        GameMenu gameMenu = canvas.GetComponent<GameMenu>();
        MainMenu mainMenu = canvas.GetComponent<MainMenu>();
        mainMenu.gameMenu = gameMenu;

        // Main menu panel.
        // Menu quits on Escape, so it sits on the main menu panel, where Escape has nothing to go back to.
        GameObject menuPanel = gameMenu.mainMenu = Ui("MainMenuPanel", root, 0, 0, typeof(Menu));
        // The logo reloads Main, which runs this whole Build again.
        Btn("Logo", menuPanel.transform, () => menuPanel.GetComponent<Menu>().LoadSceneByName("Main"));
        // Each of the four menu buttons gets a ButtonAnimation as well as a translated label from
        // its text id.
        foreach (Button b in new[] {
            Btn("Play", menuPanel.transform, gameMenu.HideMainMenu, "Play"),
            Btn("Settings", menuPanel.transform, mainMenu.ShowSettings, "Settings"),
            Btn("StarShop", menuPanel.transform, gameMenu.ShowStarShop, "Shop"),
            Btn("Exit", menuPanel.transform, gameMenu.ExitGame, "Exit") })
            b.gameObject.AddComponent<ButtonAnimation>();

        // Level list panel.
        GameObject list = gameMenu.levelSelect = Ui("LevelSelect", root, 0, 0);
        // The info panel starts before the star total and the selection, so it hears their first events.
        GameObject info = gameMenu.levelinfo = Ui("LevelInfo", list.transform, 0, -200, typeof(LevelInfoUi));
        // The play window starts hidden; the PlayLevel button below shows it.
        GameObject play = gameMenu.playWindow = Off(Ui("PlayWindow", list.transform, 0, 0));
        Ui("PlanetGlow", list.transform, 0, 0, typeof(Image), typeof(BehindPlanetOne)).GetComponent<BehindPlanetOne>().speed = 2;
        GameObject top = gameMenu.top = Ui("Top", list.transform, 0, 300, typeof(SlideTo));
        top.GetComponent<SlideTo>().targetPos = new Vector3(0, 500, 0);
        top.GetComponent<SlideTo>().speed = 6;
        GameObject total = Ui("StarTotal", top.transform, 0, 0, typeof(Text), typeof(StarsCounter));
        // The counter's icon sits 60 to the right of the total and pops in through the StarPop
        // clip added to the total.
        total.GetComponent<StarsCounter>().star = Ui("StarIcon", total.transform, 60, 0, typeof(Image), typeof(Star));
        StarPop(total);
        Btn("Back", top.transform, gameMenu.ShowMainMenu, "Back");

        SelectionMenu selection = Go("SelectionMenu", list.transform, typeof(SelectionMenu)).GetComponent<SelectionMenu>();
        GameObject levels = Ui("Levels", list.transform, 0, 0, typeof(LevelScroll));
        // The same LevelScroll is handed to the SelectionMenu here, and to every planet and the
        // info panel below.
        LevelScroll scroll = selection.lscroll = levels.GetComponent<LevelScroll>();
        selection.levelsContent = (RectTransform)levels.transform;
        scroll.levelsContentAdjust = 230;
        // The content offset is half the planet spacing, 230 of 460, just as the ball carousel
        // uses 150 of 300.
        scroll.oneLevelDistance = 460;
        scroll.speed = 8;
        scroll.drag = 100;
        scroll.scrollSpeed = 60;
        scroll.menuSounds = sounds;
        // Thirty planets are built, one per entry of gc.levels, with ids 0 to 29.
        for (int i = 0; i < 30; i++)
        {
            UiPlanet planet = Ui("Planet" + i, levels.transform, 0, 0, typeof(Image), typeof(UiPlanet)).GetComponent<UiPlanet>();
            planet.id = i;
            planet.ls = scroll;
            planet.glowImg = Ui("Glow" + i, planet.transform, 0, 0, typeof(Image)).GetComponent<Image>();
            planet.lockObject = Ui("Lock" + i, planet.transform, 0, 0, typeof(Image));
            planet.starsInfo = Ui("Needs" + i, planet.transform, 0, -100);
            planet.starsInfoTxt = Label("NeedsText" + i, planet.starsInfo.transform);
            planet.transparent = new Color(1, 1, 1, 0);
            planet.dark = new Color(.3f, .3f, .3f);
        }

        // The selected level's info and the play window.
        LevelInfoUi levelInfo = info.GetComponent<LevelInfoUi>();
        levelInfo.ls = scroll;
        levelInfo.rt = (RectTransform)levels.transform;
        levelInfo.starsWindow = Ui("StarsWindow", info.transform, 0, 0);
        // These are three star images for the selected level, popped in by the StarPop clip on
        // their window.
        levelInfo.levelStars = Enumerable.Range(0, 3).Select(i => Ui("InfoStar" + i, levelInfo.starsWindow.transform, 0, 0, typeof(Image), typeof(Star))).ToArray();
        StarPop(levelInfo.starsWindow);
        levelInfo.nameWindow = Ui("NameWindow", info.transform, 0, 0);
        levelInfo.planetName = Label("PlanetName", levelInfo.nameWindow.transform);
        levelInfo.bestTimeWindow = Ui("BestTimeWindow", info.transform, 0, 0);
        levelInfo.bestTime = Label("BestTime", levelInfo.bestTimeWindow.transform);
        levelInfo.keyModeStar = Ui("KeyStar", Ui("KeyStarWindow", info.transform, 0, 0).transform, 0, 0, typeof(Image));
        levelInfo.playWindow = Ui("PlayPanel", info.transform, 0, 0);
        levelInfo.playWindowDis = Ui("PlayPanelLocked", info.transform, 0, 0);
        // gameMenu.btm is only assigned further down, but the lambda reads it at click time, after
        // the whole scene is built.
        levelInfo.playButton = Btn("PlayLevel", levelInfo.playWindow.transform, () =>
        {
            play.SetActive(true);
            gameMenu.btm.SetActive(false);
            gameMenu.top.SetActive(false);
            gameMenu.levelinfo.SetActive(false);
        }, "Play");
        levelInfo.playWindowPlanetName = Label("PlayPlanetName", play.transform);
        GameObject playStars = Ui("PlayStars", play.transform, 0, 0);
        levelInfo.playWindowLevelStars = Enumerable.Range(0, 3).Select(i => Ui("PlayStar" + i, playStars.transform, 0, 0, typeof(Image))).ToArray();
        levelInfo.playWindowKeyModeStar = Ui("PlayKeyStar", play.transform, 0, 0, typeof(Image));
        // The timed and key mode buttons call LoadLevel and LoadLevelKeyMode on the SelectionMenu.
        Btn("PlayTimed", play.transform, selection.LoadLevel, "Play");
        levelInfo.keyModeWindow = Btn("PlayKeyMode", play.transform, selection.LoadLevelKeyMode).gameObject;
        Label("KeyModeText", levelInfo.keyModeWindow.transform).text = "Key mode";
        Label("KeyModeLock", levelInfo.keyModeWindow.transform).text = "Finish the level first";

        // The ball carousel.
        GameObject bottom = gameMenu.btm = Ui("Bottom", list.transform, 0, -300);
        // The ball carousel mirrors the level carousel, with its own BallScroll and menu.
        BallSelectionMenu ballMenu = Go("BallSelection", bottom.transform, typeof(BallSelectionMenu)).GetComponent<BallSelectionMenu>();
        BallScroll balls = ballMenu.bScroll = Ui("Balls", bottom.transform, 0, 150, typeof(BallScroll)).GetComponent<BallScroll>();
        balls.levelsContentAdjust = 150;
        balls.oneLevelDistance = 300;
        balls.speed = 8;
        balls.drag = 100;
        balls.scrollSpeed = 60;
        balls.menuSounds = sounds;
        // One UiBall is built per entry of gc.balls, five here, each with an id equal to its
        // index.
        for (int i = 0; i < gc.balls.Length; i++)
        {
            UiBall ball = Ui("Ball" + i, balls.transform, 0, 0, typeof(Image), typeof(UiBall)).GetComponent<UiBall>();
            ball.id = i;
            ball.ls = balls;
            ball.glowImg = Ui("BallGlow" + i, ball.transform, 0, 0, typeof(Image)).GetComponent<Image>();
            ball.lockObject = Ui("BallLock" + i, ball.transform, 0, 0, typeof(Image));
            ball.starsInfo = Ui("BallNeeds" + i, ball.transform, 0, -100);
            ball.starsInfoTxt = Label("BallNeedsText" + i, ball.starsInfo.transform);
            ball.nameTxt = Label("BallName" + i, ball.transform);
            ball.transparent = new Color(1, 1, 1, 0);
            ball.white = Color.white;
        }

        // Star shop, settings and rate windows.
        GameObject shop = gameMenu.starShopWindow = Off(Ui("StarShopWindow", root, 0, 0));
        GameObject shopTotal = Ui("ShopStars", shop.transform, 0, 200, typeof(Text), typeof(StarsCounter));
        StarsCounter counter = shopTotal.GetComponent<StarsCounter>();
        counter.star = Ui("ShopStarIcon", shopTotal.transform, 60, 0, typeof(Image), typeof(Star));
        StarPop(shopTotal);
        // TakeStar adds a star to the counter, then refreshes its number, animates its icon and
        // plays the star sound, in that order.
        Btn("TakeStar", shop.transform, () => { counter.AddStar(); counter.ShowNumber(); counter.animateStar(); sounds.PlayStarColl(); });
        Btn("ShowAd", shop.transform, gameMenu.ShowInter);
        Btn("CloseShop", shop.transform, gameMenu.CloseStarShop);

        GameObject settings = mainMenu.settingsWindow = Off(Ui("SettingsWindow", root, 0, 0, typeof(SettingWindUpdate)));
        SettingWindUpdate s = settings.GetComponent<SettingWindUpdate>();
        s.window = settings;
        Label("GraphicsLabel", settings.transform, "Graphics");
        // The graphics buttons pass 0 for high and 1 for low. The control buttons below pass 0 for
        // the right-hand joystick, 1 for tilt and 2 for the left-hand joystick.
        s.hBtn = Btn("GraphicsHigh", settings.transform, () => s.ChangeGraphics(0)).gameObject;
        s.lBtn = Btn("GraphicsLow", settings.transform, () => s.ChangeGraphics(1)).gameObject;
        Label("ControlLabel", settings.transform, "Control");
        s.jBtn = Btn("JoystickRight", settings.transform, () => s.ChangeControl(0)).gameObject;
        s.tBtn = Btn("Tilt", settings.transform, () => s.ChangeControl(1)).gameObject;
        s.jBtnL = Btn("JoystickLeft", settings.transform, () => s.ChangeControl(2)).gameObject;
        Label("MusicLabel", settings.transform, "Music");
        s.mBtn = Ui("MusicSlider", settings.transform, 0, 0, typeof(Slider));
        // Each slider reports every value change straight to the music or sound handler, including
        // changes made by the slide command.
        s.mBtn.GetComponent<Slider>().onValueChanged.AddListener(s.ChangeMusic);
        Label("SoundLabel", settings.transform, "Sound");
        s.sBtn = Ui("SoundSlider", settings.transform, 0, 0, typeof(Slider));
        s.sBtn.GetComponent<Slider>().onValueChanged.AddListener(s.ChangeSound);
        Btn("Language", settings.transform, s.ChangeLang, "Language");
        Btn("CloseSettings", settings.transform, mainMenu.CloseSettings);
        s.gA = new Sprite { name = "on" };
        s.gD = new Sprite { name = "off" };
        // The joystick and tilt buttons share the same on and off sprites as the graphics buttons.
        s.jBtnA = s.tBtnA = s.gA;
        s.jBtnD = s.tBtnD = s.gD;

        // The rate window belongs to the SelectionMenu rather than the GameMenu, and its three
        // buttons call back into it.
        GameObject rate = selection.RateWindow = Off(Ui("RateWindow", root, 0, 0));
        Btn("Rate", rate.transform, selection.Rate);
        Btn("Later", rate.transform, selection.AskLater);
        Btn("Never", rate.transform, selection.DontAskAgain);

        Ui("Loading", root, 0, 0, typeof(Image), typeof(loading));

        // The clips that switch the panels as they are sampled: MainHide shows the level list
        // before its middle and the main menu after it; MainShow shows the main menu.
        Anim(canvas, "MainShow", 0.5f, t => { menuPanel.SetActive(true); list.SetActive(false); });
        // MainShow always leaves the menu on and the list off. In MainHide the switch falls at
        // half the clip's 0.5-second length: a sample at 0.2 shows the list, while 0.25 or later
        // shows the main menu.
        Anim(canvas, "MainHide", 0.5f, t => { menuPanel.SetActive(t >= 0.25f); list.SetActive(t < 0.25f); });
    }
}
