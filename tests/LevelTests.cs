/*
 * Tests of a running level. They cover ball spawn, joystick, tilt and gravity movement, the
 * following camera, and finishing with its time and star records. They also cover key mode with
 * its key, keyhole and countdown, the pause and in-level buttons, and leaving by restart, next
 * level or menu. Most tests start through PlayTimed. Key mode tests go through PlayKeyMode, which
 * first gives level 0 a best time so the mode is offered.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Speed in the x–z plane with the y part ignored, so falling straight down counts as zero.
    /// </summary>
    static float Sideways(Vector3 v) { return (float)Math.Sqrt(v.x * v.x + v.z * v.z); }

    [Fact]
    public void Play_SpawnsTheBallThatJoystickAndGravityMoveWithTheCameraFollowing()
    {
        PlayTimed();
        // Level 0 loads as the scene named "0", with the ball settling downward and no sideways
        // push yet.
        Assert.Equal("0", Engine.activeScene);
        Assert.False(GameController.isKeyMode);
        Assert.False(Shown("Key") || Shown("KeyHole") || Shown("timer"));
        Assert.True(Player.GetComponent<Ball>().joysticOn);
        Assert.True(Player.transform.position.y < 10.5f);
        Assert.Equal(0f, Sideways(Player.GetComponent<Rigidbody>().velocity), 3);
        Vector3 camera = Find("MainCamera").transform.position;
        Assert.NotNull(Find("MainCamera").GetComponent<CameraF>());
        Vector3 stick = Find("Joystick").transform.position;
        // FormattableString.Invariant keeps decimal points the same whatever the culture. A press
        // 100 points right of the stick's centre reads as full right, (1, 0). Half a second later
        // the ball has sideways speed above 1 and the camera has moved.
        Do(FormattableString.Invariant($"pointer Joystick down {stick.x + 100} {stick.y}"), "wait 0.5");
        Assert.Equal(new Vector2(1, 0), Joystic.jPos);
        Assert.True(Sideways(Player.GetComponent<Rigidbody>().velocity) > 1);
        Assert.NotEqual(camera, Find("MainCamera").transform.position);
        Gravity gravity = Player.GetComponent<Gravity>();
        // Gravity points against TopGizmo's up, so the sum of the two unit vectors is near zero.
        Assert.True((Find("TopGizmo").transform.up + gravity.direction.normalized).magnitude < 1e-3f);
        // Touching PathNorth makes it both the current attractor and the main attractor.
        Do("touch \"Ball(Clone)\" PathNorth");
        Assert.Equal("PathNorth", gravity.attractedTo.name);
        Assert.Equal("PathNorth", gravity.mainAttracton.name);
    }

    [Fact]
    public void Steering_CyclesTwoOneZeroAndTiltPushesFromTheCalibratedRest()
    {
        // Control 2 is saved and the program restarted so that the setting is read at launch. The
        // tilt set before play is the pose that Calibrate later takes as rest.
        PlayerPrefs.SetInt("Control", 2);
        Restart();
        Do("tilt 0.3 0.2 0");
        PlayTimed();
        Ball ball = Player.GetComponent<Ball>();
        Assert.True(Shown("Joystick") && ball.joysticOn);
        // SteeringToggle cycles 2, 1, 0 and back to 2. Mode 1 is tilt and hides the joystick.
        Do("click SteeringToggle");
        Assert.Equal(1, GameSettings.Control);
        Assert.False(Shown("Joystick") || ball.joysticOn);
        // After calibrating at the current tilt the ball stays still. Only the change to 0.8
        // pushes it.
        Do("click PauseButton", "click Calibrate", "click Resume", "wait 0.5");
        Assert.Equal(0f, Sideways(Player.GetComponent<Rigidbody>().velocity), 3);
        Do("tilt 0.8 0.2 0", "wait 0.5");
        Assert.True(Sideways(Player.GetComponent<Rigidbody>().velocity) > 1);
        Do("click SteeringToggle");
        Assert.Equal(0, GameSettings.Control);
        Do("click SteeringToggle");
        Assert.Equal(2, GameSettings.Control);
        Assert.True(Shown("Joystick") && ball.joysticOn);
    }

    [Fact]
    public void Finish_RecordsTimeStarsUnlockAndSaves()
    {
        PlayTimed();
        // The camera slider value is kept as GameSettings.SliderValue.
        Do("slide CameraSlider 4.5");
        Finish();
        Assert.Equal(4.5f, GameSettings.SliderValue);
        // The best time is read straight after the touch, while the first star's fill sound plays.
        // The wait then lets the finish window fill all three stars.
        float time = Saved(0).bestTime;
        Assert.True(Find("StarFill0").GetComponent<AudioSource>().isPlaying);
        Do("wait 1.5");
        Assert.True(time > 0);
        Assert.Equal(3, Saved(0).levelStars);
        Assert.True(SaveFileExists);
        Assert.True(Shown("FinishWindow") && Shown("StarFill2"));
        Assert.True(Find("Next").GetComponent<Button>().interactable);
        Assert.False(Shown("NeedStars"));
        Assert.Equal(StringConverter.TimeToMinutesAndSeconds(time), TextOf("Time"));
        // After the finish the ball is blocked and held by the finish line, and the music has
        // dropped below 0.2.
        Assert.True(Player.GetComponent<Ball>().blocked);
        Assert.Equal("Finish Line", Player.GetComponent<Gravity>().attractedTo.name);
        Assert.True(Find("LevelMusic").GetComponent<AudioSource>().volume < 0.2f);
    }

    [Theory]
    [InlineData(1f, 3)]
    [InlineData(1.01f, 2)]
    [InlineData(2f, 2)]
    [InlineData(2.02f, 1)]
    [InlineData(3f, 1)]
    [InlineData(3.03f, 0)]
    public void Finish_StarsComeFromTheGoalTimeBands(float ratio, int stars)
    {
        PlayTimed();
        // The goal is chosen so the current time sits at ratio times the goal. BitIncrement raises
        // the goal until goal * ratio is no longer below t, so rounding never puts t past the band
        // edge. For t = 0.5 and ratio 2 the goal is 0.25, giving 2 stars. For ratio 2.02 the goal
        // is about 0.2475, so t is over twice the goal and gives 1 star.
        float t = Time.timeSinceLevelLoad, goal = t / ratio;
        while (goal * ratio < t) goal = MathF.BitIncrement(goal);
        Game.currentLevel.goalTime = goal;
        Finish();
        Assert.Equal(stars, Saved(0).levelStars);
    }

    [Fact]
    public void Finish_OnlyLowersTheBestTimeAndOnlyRaisesStars()
    {
        PlayTimed();
        Do("wait 1");
        // The first run waits 1 s, so it sets a record without showing the new and best labels.
        Finish();
        float first = Saved(0).bestTime;
        Assert.False(Shown("new") || Shown("best"));
        Do("click FinishRestart", "wait 0.2");
        // The second run finishes after a 0.2 s wait, faster than the first, so the best time
        // drops and new and best show. Its tiny goal would earn 0 stars, yet the stored 3 stay.
        Game.currentLevel.goalTime = 0.01f;
        Finish();
        Assert.True(Saved(0).bestTime < first);
        Assert.True(Shown("new") && Shown("best"));
        Assert.Equal(3, Saved(0).levelStars);
        float best = Saved(0).bestTime;
        // A slower third run leaves the best time as it was and shows no new label.
        Do("click FinishRestart", "wait 2");
        Finish();
        Assert.Equal(best, Saved(0).bestTime);
        Assert.False(Shown("new"));
    }

    [Fact]
    public void Finish_ShowsHaveAndNeedWhenTheNextLevelStaysLocked()
    {
        PlayTimed();
        // A goal of 0.01 s gives 0 stars, fewer than the 2 that level 1 needs. So Next is disabled
        // and the text shows have over need.
        Game.currentLevel.goalTime = 0.01f;
        Finish();
        Assert.False(Find("Next").GetComponent<Button>().interactable);
        Assert.Equal("0/2", TextOf("NeedStarsText"));
    }

    /// <summary>
    /// A best time on level 0 is what offers key mode. The countdown is set on the current level
    /// before the mode starts.
    /// </summary>
    static void PlayKeyMode(float countdown)
    {
        Game.gamedata.levelSvs[0].bestTime = 5f;
        OpenLevelList();
        Game.currentLevel.keyModeGoalTime = countdown;
        Do("click PlayLevel", "click PlayKeyMode", "wait 0.5");
    }

    [Fact]
    public void KeyMode_KeyThenKeyHoleWinsAndWithoutTheKeyShowsInfo()
    {
        PlayKeyMode(40);
        Assert.True(GameController.isKeyMode);
        Assert.True(Shown("Key") && Shown("KeyHole") && Shown("timer"));
        // A 40 s countdown shows 0m 39s after half a second, because whole seconds are shown and
        // 39.5 drops to 39.
        Assert.Equal("0m 39s", TextOf("timer"));
        Animation info = Find("keymodeInfo").GetComponent<Animation>();
        // Without the key, the keyhole only plays the info animation.
        Do("touch \"Ball(Clone)\" KeyHole");
        Assert.True(info.isPlaying);
        Assert.False(Shown("keyModeSuccess"));
        Do("touch \"Ball(Clone)\" Key", "wait 0.5");
        Assert.True(Lc.isKeyCollected);
        // Once collected, the key follows the ball, staying within 3 of a point 1.2 times the
        // ball's position.
        Assert.True((Find("Key").transform.position - Player.transform.position * 1.2f).magnitude < 3);
        Do("touch \"Ball(Clone)\" KeyHole");
        Assert.Equal(1, Saved(0).keyModeStar);
        Assert.True(Saved(0).bestKeyModeTime > 0);
        Assert.True(Shown("keyModeSuccess"));
        Assert.False(Shown("Key") || Shown("timer"));
        Assert.True(SaveFileExists);
    }

    [Fact]
    public void KeyMode_CountdownFailsTheLevelAndASuccessAfterIsIgnored()
    {
        // The 1 s countdown runs out during the wait, so the key and keyhole touched afterwards
        // give no success and no star.
        PlayKeyMode(1);
        Do("wait 1");
        Assert.True(Shown("keyModeFailure"));
        Assert.True(Player.GetComponent<Ball>().blocked);
        Do("touch \"Ball(Clone)\" Key", "touch \"Ball(Clone)\" KeyHole");
        Assert.False(Shown("keyModeSuccess"));
        Assert.Equal(0, Saved(0).keyModeStar);
    }

    [Fact]
    public void InLevel_PauseSteeringCameraHideBallAndBackgrounds()
    {
        PlayTimed();
        // The banner is read from LevelController's private bv field.
        BannerView banner = Field<BannerView>(Lc, "bv");
        Do("click PauseButton");
        // Pause sets timeScale to 0, so a wait leaves timeSinceLevelLoad unchanged. Escape resumes
        // at 1 and hides the banner.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Pause") && banner.Visible);
        float t = Time.timeSinceLevelLoad;
        Do("wait 1");
        Assert.Equal(t, Time.timeSinceLevelLoad);
        Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause") || banner.Visible);
        Do("slide CameraSlider 4.5");
        Assert.Equal(4.5f, GameSettings.SliderValue);
        // HideBall toggles the ball, the joystick and the flare together.
        Do("click HideBall");
        Assert.False(Shown("Ball(Clone)") || Shown("Joystick") || Shown("Flare"));
        Do("click HideBall");
        Assert.True(Shown("Ball(Clone)") && Shown("Joystick") && Shown("Flare"));
        Camera camera = Find("MainCamera").GetComponent<Camera>();
        // GreenBackground gives a solid colour with green at 1. The first BlueBackground click
        // restores the skybox, and a second gives a solid colour with blue at 1.
        Do("click GreenBackground");
        Assert.Equal(CameraClearFlags.SolidColor, camera.clearFlags);
        Assert.Equal(1f, camera.backgroundColor.g);
        Do("click BlueBackground");
        Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
        Do("click BlueBackground");
        Assert.Equal(1f, camera.backgroundColor.b);
    }

    [Fact]
    public void Pause_IsRefusedOverAResultWindow()
    {
        PlayTimed();
        Finish();
        // Over the finish window, Escape does not pause: time keeps its scale and no pause panel
        // appears.
        Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause"));
    }

    [Fact]
    public void Leave_RestartNextAndBackToTheLevelList()
    {
        PlayTimed();
        LevelController first = Lc;
        // PauseRestart reloads scene "0" with a new LevelController and sets time back to scale 1.
        Do("click PauseButton", "click PauseRestart", "wait 0.2");
        Assert.Equal("0", Engine.activeScene);
        Assert.NotSame(first, Lc);
        Assert.Equal(1f, Time.timeScale);
        Finish();
        // Next loads scene "1" as level 1, where the camera uses CameraFTwo.
        Do("click Next", "wait 0.2");
        Assert.Equal("1", Engine.activeScene);
        Assert.Equal(1, SelectionMenu.SelectedLevel);
        Assert.NotNull(Find("MainCamera").GetComponent<CameraFTwo>());
        Assert.NotEqual(new Vector3(0, 0, -100), Find("MainCamera").transform.position);
        InterstitialAd ad = Lc.interstitial;
        BannerView banner = Field<BannerView>(Lc, "bv");
        // Leaving through the pause menu destroys the level's interstitial and banner. It returns
        // to Main with the level list open, not the main menu panel.
        Do("click PauseButton", "click PauseMenu", "wait 0.5");
        Assert.True(ad.Destroyed && banner.Destroyed);
        Assert.Equal("Main", Engine.activeScene);
        Assert.True(Shown("LevelSelect"));
        Assert.False(Shown("MainMenuPanel"));
    }
}
