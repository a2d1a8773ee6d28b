/*
 * Tests of the Main scene and of what persists: labels in the chosen language, and settings and
 * stars kept in PlayerPrefs or GameData.dat. They also cover the star shop and its ad, the rate
 * prompt driven by the start count, Escape navigation and quitting, animated effects, and time
 * formatting. A test that needs a setting at launch writes it to PlayerPrefs and calls Restart,
 * which starts again on the same data folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Start_ShowsMainMenuStarTotalAndLabelsInTheChosenLanguage()
    {
        // German is saved before the restart so that the first menu already shows "Spielen".
        PlayerPrefs.SetString("Language", "German");
        Restart();
        Assert.True(Shown("MainMenuPanel"));
        Assert.False(Shown("LevelSelect"));
        Assert.Equal("Spielen", TextOf("PlayLabel"));
        Assert.Equal(10, Game.Languages.Count);
        OpenLevelList();
        // The star total is written with two digits, so no stars reads "00".
        Assert.Equal("00", TextOf("StarTotal"));
    }

    [Fact]
    public void Progress_IsSavedAndLoadedAcrossRestarts()
    {
        // Taking a star writes GameData.dat, and the data loaded after a restart counts one star.
        Do("click StarShop", "click TakeStar");
        Assert.True(SaveFileExists);
        Restart();
        Assert.Equal(1, Game.NumberOfStars);
    }

    [Fact]
    public void Load_WithoutAFileGivesEmptySlotsAndRefusesOtherTypes()
    {
        Assert.False(SaveFileExists);
        // With no file, the game starts with 200 empty level slots.
        Assert.Equal(200, Game.gamedata.levelSvs.Length);
        Assert.Equal(0, Game.NumberOfStars);

        // The file holds a serialized Version rather than game data. Loading it must still give
        // the empty slots, and Dispose checks that no exception was reported.
        using (FileStream file = File.Create(Path.Combine(data, "GameData.dat")))
            new BinaryFormatter().Serialize(file, new Version(1, 2));
        Restart();
        Assert.Equal(200, Game.gamedata.levelSvs.Length);
        Assert.Equal(0, Game.NumberOfStars);
    }

    [Fact]
    public void Settings_AreAppliedAndKeptAcrossRestarts()
    {
        // One pass through the settings: low graphics, tilt steering, music 0.8, sound 0.2, and
        // one language step from English to French.
        Do("click Settings", "click GraphicsLow", "click Tilt", "slide MusicSlider 0.8", "slide SoundSlider 0.2", "click Language");
        Assert.Equal("Jouer", TextOf("PlayLabel"));
        Assert.Equal("on", Find("GraphicsLow").GetComponent<Image>().sprite.name);
        Assert.Equal("on", Find("Tilt").GetComponent<Image>().sprite.name);
        MenuSounds sounds = Find("Menu").GetComponent<MenuSounds>();
        // menuSound reads 0.4 for a music setting of 0.8, half of it. starColl takes the 0.2 sound
        // setting as it is.
        Assert.Equal(0.4f, sounds.menuSound.volume, 3);
        Assert.Equal(0.2f, sounds.starColl.volume, 3);
        Restart();
        Assert.Equal(1, GameSettings.Graphics);
        Assert.Equal(1, GameSettings.Control);
        Assert.Equal(0.8f, GameSettings.Music, 3);
        Assert.Equal(0.2f, GameSettings.Sound, 3);
        Assert.Equal("Jouer", TextOf("PlayLabel"));
    }

    [Fact]
    public void Language_CyclesThroughTenAndResetsAnUnknownOne()
    {
        Do("click Settings");
        // Ten clicks from English visit the other nine languages in this order and return to
        // English, each with its own Play label.
        string[] seen = Enumerable.Range(0, 10).Select(i => { Do("click Language"); return GameSettings.Language + ":" + TextOf("PlayLabel"); }).ToArray();
        Assert.Equal(new[] { "French", "Ukrainian", "Italian", "Spanish", "Portuguese", "Russian", "German", "Chinese", "Polish", "English" }, seen.Select(s => s.Split(':')[0]));
        Assert.Equal(10, seen.Select(s => s.Split(':')[1]).Distinct().Count());
        // With a saved language outside the list, the next click gives English.
        PlayerPrefs.SetString("Language", "Klingon");
        Do("click Language");
        Assert.Equal("English", GameSettings.Language);
    }

    [Fact]
    public void Language_IsTakenFromTheSystemOnlyWhenTheFileHasIt()
    {
        // The invariant culture reads as Unknown, which gives English without writing the key.
        // Under uk-UA the parent culture "uk" has the English name Ukrainian, which is taken and
        // saved.
        Assert.Equal("English", GameSettings.Language);
        Assert.False(PlayerPrefs.HasKey("Language"));
        CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
        Assert.Equal("Ukrainian", GameSettings.Language);
        Assert.True(PlayerPrefs.HasKey("Language"));
    }

    [Fact]
    public void LowGraphics_SwitchesEffectsOffInTheNextScene()
    {
        Assert.True(Shown("Nebula"));
        // In Main the water texture offset and the moon rotation change within half a second. Low
        // graphics then shows the next scene with the nebula hidden and the clouds, shadows, moon
        // spin and water flow off.
        Vector2 before = Find("Water").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Quaternion moon = Find("Moon").transform.rotation;
        Do("wait 0.5");
        Assert.NotEqual(before, Find("Water").GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
        Assert.NotEqual(moon.y, Find("Moon").transform.rotation.y);
        Do("click Settings", "click GraphicsLow");
        PlayTimed();
        Assert.False(Shown("Nebula"));
        Assert.False(Find("Clouds").GetComponent<Animation>().enabled);
        Assert.Equal(LightShadows.None, Find("Sun").GetComponent<Light>().shadows);
        Assert.False(Find("Moon").GetComponent<Rotate>().enabled);
        Assert.False(Find("Water").GetComponent<WaterFlow>().enabled);
    }

    [Fact]
    public void StarShop_OpensTakesAStarClosesAndShowsTheAd()
    {
        GameMenu menu = Find("Menu").GetComponent<GameMenu>();
        Do("click StarShop", "click TakeStar");
        Assert.Equal(1, Game.gamedata.extraStars);
        Assert.Equal("01", TextOf("ShopStars"));
        Assert.True(SaveFileExists);
        Do("click CloseShop");
        Assert.False(Shown("StarShopWindow"));
        // With testFill set, closing the shop the second time shows the menu's interstitial.
        InterstitialAd.testFill = true;
        Do("click StarShop", "click CloseShop");
        Assert.False(Shown("StarShopWindow"));
        Assert.True(Field<InterstitialAd>(menu, "interstitial").Shown);
    }

    [Fact]
    public void RatePrompt_ShowsAfterEnoughStartsAndAskLaterWaitsTenMore()
    {
        // With 9 saved starts, the prompt is absent from the first level list but appears when the
        // list is reached again from a level. Later pushes the threshold to 20.
        PlayerPrefs.SetInt("Starts", 9);
        Restart();
        OpenLevelList();
        Assert.False(Shown("RateWindow"));
        Do("click PlayLevel", "click PlayTimed", "click PauseButton", "click PauseMenu", "wait 0.5");
        Assert.True(Shown("RateWindow"));
        Do("click Later");
        Assert.False(Shown("RateWindow"));
        Assert.Equal(20, GameSettings.StartsToAsk);
    }

    [Theory]
    [InlineData("Rate")]
    [InlineData("Never")]
    public void RatePrompt_RateAndNeverStopAsking(string button)
    {
        // With 10 starts the prompt is on the first level list. Either button sets Rated to 1, so
        // it stays away after another restart.
        PlayerPrefs.SetInt("Starts", 10);
        Restart();
        OpenLevelList();
        Do("click " + button);
        Assert.Equal(1, GameSettings.Rated);
        Restart();
        OpenLevelList();
        Assert.False(Shown("RateWindow"));
    }

    [Fact]
    public void Navigation_EscapeGoesBackAndQuitsFromTheMainMenu()
    {
        // Escape first closes the play window, bringing back the bottom, top and info panels, then
        // returns to the main menu without quitting.
        OpenLevelList();
        Do("click PlayLevel");
        Assert.True(Shown("PlayWindow"));
        Assert.False(Shown("Bottom"));
        Do("key Escape");
        Assert.False(Shown("PlayWindow"));
        Assert.True(Shown("Bottom") && Shown("Top") && Shown("LevelInfo"));
        Do("key Escape", "wait 0.5");
        Assert.True(Shown("MainMenuPanel"));
        Assert.False(Shown("LevelSelect"));
        Assert.False(Engine.quitRequested);
        Do("click Settings");
        Assert.True(Shown("SettingsWindow"));
        Do("click CloseSettings");
        Assert.False(Shown("SettingsWindow"));
        GameObject menu = Find("Menu");
        // Logo reloads the scene, giving a new Menu object, and opens the level list. Two Escapes
        // from there go back and then quit.
        Do("click Logo", "wait 0.1");
        Assert.NotSame(menu, Find("Menu"));
        Assert.True(Shown("LevelSelect"));
        Do("key Escape", "key Escape");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Exit_ReleasesTheAdAndQuits()
    {
        // The interstitial is read from GameMenu's private field so the test can see that Exit
        // destroys it.
        InterstitialAd ad = Field<InterstitialAd>(Find("Menu").GetComponent<GameMenu>(), "interstitial");
        Do("click Exit");
        Assert.True(ad.Destroyed);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Effects_ButtonsPanelsStarsLoadingAndDecorationsAnimate()
    {
        Assert.False(Shown("Loading"));
        RectTransform play = (RectTransform)Find("Play").transform;
        Quaternion gear = Find("Gear").transform.rotation, halo = Find("Halo").transform.rotation;
        Do("wait 0.5");
        // The Play button is 200 wide, shrinks to 190 while the pointer is over it, and returns to
        // 200 on exit. The gear and halo keep turning meanwhile.
        Assert.Equal(200f, play.sizeDelta.x);
        Do("pointer Play enter", "wait 0.5");
        Assert.Equal(190f, play.sizeDelta.x);
        Do("pointer Play exit", "wait 0.5");
        Assert.Equal(200f, play.sizeDelta.x);
        Assert.NotEqual(gear.x, Find("Gear").transform.rotation.x);
        Assert.NotEqual(halo.z, Find("Halo").transform.rotation.z);

        // The top panel slides toward 300 and the planet glow fades in. Both are midway after 0.3
        // s and settled after 2 s more.
        Do("click Play", "wait 0.3");
        Assert.InRange(Find("Top").transform.localPosition.y, 400f, 500f);
        Assert.InRange(Find("PlanetGlow").GetComponent<Image>().color.a, 0.01f, 0.5f);
        Do("wait 2");
        Assert.Equal(300f, Find("Top").transform.localPosition.y, 0);
        Assert.True(Find("PlanetGlow").GetComponent<Image>().color.a > 0.95f);

        Do("key Escape", "wait 0.5", "click StarShop", "wait 0.5", "click TakeStar");
        // The shop star icon pops from scale 0 at the moment of taking to 1 within half a second.
        Assert.Equal(0f, Find("ShopStarIcon").transform.localScale.x);
        Do("wait 0.5");
        Assert.Equal(1f, Find("ShopStarIcon").transform.localScale.x);
    }

    [Fact]
    public void StringConverter_ShowsWholeMinutesAndSeconds()
    {
        // Fractions of a second are cut, not rounded: 125.7 gives 2m 5s and 59.99 gives 0m 59s.
        Assert.Equal("2m 5s", StringConverter.TimeToMinutesAndSeconds(125.7f));
        Assert.Equal("0m 59s", StringConverter.TimeToMinutesAndSeconds(59.99f));
        Assert.Equal("1m 0s", StringConverter.TimeToMinutesAndSeconds(60f));
    }
}
