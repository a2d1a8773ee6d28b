/*
 * Tests of the level and ball lists in the Main scene. Taps, drags and flings move the selection,
 * and locked levels and balls show the stars they need. The info panel counts a best time up, and
 * both picks are clamped. The saved picks also read as zero until the player has a star.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelListTests : GameTest
{
    static Button KeyModeButton { get { return Find("LevelInfo").GetComponent<LevelInfoUi>().keyModeWindow.GetComponent<Button>(); } }

    [Fact]
    public void LevelList_TapsDragsAndFlingsWithLocksGlowAndInfoPanel()
    {
        OpenLevelList();
        Assert.True(Shown("PlayPanel"));
        Assert.Equal("Planet 1", TextOf("PlanetName"));
        Assert.False(KeyModeButton.interactable);
        // On the 1280-wide screen, x 1000 lies right of centre and selects level 1. With no stars,
        // that level is locked and needs 2, so the locked play panel and its glow replace the
        // normal ones.
        Do("pointer Levels click 1000 300", "wait 2");
        Assert.Equal(1, SelectionMenu.SelectedLevel);
        Assert.True(Shown("Lock1"));
        Assert.Equal("2", TextOf("NeedsText1"));
        Assert.False(Shown("PlayPanel"));
        Assert.True(Shown("PlayPanelLocked"));
        Assert.Equal(1f, Find("Glow1").GetComponent<Image>().color.a);
        Assert.Equal(0f, Find("Glow0").GetComponent<Image>().color.a);
        // After two taps left of centre, the selection is back on level 0.
        Do("pointer Levels click 100 300", "pointer Levels click 100 300", "wait 2");
        Assert.Equal(0, SelectionMenu.SelectedLevel);
        // A 700-point drag to the left moves two levels at once. Releasing it lets the fling carry
        // the selection further during the wait.
        Do("pointer Levels drag -700 0");
        Assert.Equal(2, SelectionMenu.SelectedLevel);
        Do("pointer Levels enddrag", "wait 3");
        Assert.True(SelectionMenu.SelectedLevel > 2);
    }

    [Fact]
    public void LevelPick_IsClampedToTheThirtyLevels()
    {
        OpenLevelList();
        // The setter clamps to 0..29 and also updates Game.currentLevel, so -1 gives 0 and 35
        // gives 29.
        SelectionMenu.SelectedLevel = -1;
        Assert.Equal(0, SelectionMenu.SelectedLevel);
        SelectionMenu.SelectedLevel = 35;
        Assert.Equal(29, SelectionMenu.SelectedLevel);
        Assert.Equal(29, Game.currentLevel.id);
    }

    [Fact]
    public void InfoPanel_CountsTheBestTimeUpAndOffersKeyModeOnceThereIsOne()
    {
        // The best time is set before the list opens. After 1.2 s the text is still counting up
        // from 0m, and by 2.7 s it reads 1m 30s. Having a best time also makes key mode
        // interactable.
        Game.gamedata.levelSvs[0].bestTime = 90f;
        Do("click Play", "wait 1.2");
        Assert.StartsWith("0m ", TextOf("BestTime"));
        Do("wait 1.5");
        Assert.Equal("1m 30s", TextOf("BestTime"));
        Assert.True(KeyModeButton.interactable);
    }

    [Fact]
    public void BallPick_TakesUnlockedBallsOnlyAndSpawnsThePick()
    {
        // Five extra stars unlock ball 1 but not ball 2, which needs 15.
        Game.AddExtraStar(5);
        OpenLevelList();
        Do("pointer Balls click 1000 100", "wait 1");
        Assert.Equal(1, BallSelectionMenu.SelectedBall);
        // The same tap would now reach the locked ball 2, so the pick and the saved Ball setting
        // stay at 1.
        Do("pointer Balls click 1000 100", "wait 1");
        Assert.Equal(1, BallSelectionMenu.SelectedBall);
        Assert.Equal(1, PlayerPrefs.GetInt("Ball", 0));
        Assert.True(Shown("BallLock2") && !Shown("BallLock1"));
        Assert.Equal("15", TextOf("BallNeedsText2"));
        Do("click PlayLevel", "click PlayTimed");
        // The spawned ball carries speed 12, which is the value the test expects for ball 1.
        Assert.Equal(12f, Player.GetComponent<Ball>().speed);
    }

    [Fact]
    public void BallPick_IsClampedAndADragOntoALockedBallKeepsThePick()
    {
        OpenLevelList();
        // 9 clamps to 4, the last of balls 0 to 4.
        BallSelectionMenu.SelectedBall = 9;
        Assert.Equal(4, BallSelectionMenu.SelectedBall);
        BallSelectionMenu.SelectedBall = 0;
        // With no stars, a drag toward the locked balls leaves the pick on 0.
        Do("wait 1", "pointer Balls drag -700 0", "pointer Balls enddrag", "wait 1");
        Assert.Equal(0, BallSelectionMenu.SelectedBall);
    }

    [Fact]
    public void SavedPicks_ReadAsZeroWithNoStars()
    {
        // With no stars, the saved ball and level read as 0. One extra star makes the stored 3 and
        // 4 read back, and the stored values stay untouched throughout.
        PlayerPrefs.SetInt("Ball", 3);
        PlayerPrefs.SetInt("Level", 4);
        Assert.Equal(0, GameSettings.SelectedBall);
        Assert.Equal(0, GameSettings.SelectedLevel);
        Game.AddExtraStar(1);
        Assert.Equal(3, GameSettings.SelectedBall);
        Assert.Equal(4, GameSettings.SelectedLevel);
    }
}
