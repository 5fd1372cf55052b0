/*
 * Checks the game's state after boot and across restarts. A first start gives a new save with no
 * money or XP, one car and one race, and opens the main menu with its language, music and garage
 * car. Saved progress must come back after Boot() and must not be stored as plain text. The tests
 * also pin the XP level thresholds, the level bar, and the limits on removing money and XP.
 */
using System.Linq;
using Assets.Scripts.Game;
using UnityEngine;
using Xunit;

public class StartAndSaveTests : GameTest
{
    [Fact]
    public void FirstStartMakesANewSaveAndOpensTheMainMenuOverTheSnake()
    {
        Assert.Empty(Host.Exceptions);
        Assert.NotNull(Game.ReferencesManager);
        Assert.NotNull(Game.GameInAppController);
        Assert.NotNull(Game.AdsManager);
        var save = Progress.CurrentSave;
        // A new save starts at level 1 with only the Snake and the Park race, and its name starts
        // with Player_.
        Assert.Equal(new[] { 0, 0, 1 }, new[] { save.Money, save.XpPoints, save.XpLevel });
        Assert.Equal(new[] { "ModelSnake" }, save.Cars);
        Assert.Equal(new[] { "Park" }, save.Races);
        Assert.StartsWith("Player_", save.PlayerName);
        Assert.True(IsOpen("MainPanel"));
        Assert.Equal("0", Label("MainPanel(Clone)/MoneyLabel"));
        Assert.Equal("English", Label("LanguageButton/LanguageLabel"));
        Assert.Equal("Flag_UsEng", Player.Find("LanguageButton/FlagSprite").GetComponent<UISprite>().spriteName);
        Assert.True(Game.SoundManager.MusicAudioSource.isPlaying);
        Assert.Equal("MainTheme", Game.SoundManager.MusicAudioSource.clip.name);
        Assert.Equal("Snake_Garage", Game.GarageManager.CurrentCar);
        Assert.True(Player.Find("CarPlacer/Model_Snake_Garage(Clone)").activeSelf);
    }

    [Fact]
    public void ProgressIsSavedEncryptedAndTheNextStartReadsItBack()
    {
        Progress.AddMoney(700);
        Progress.AddXpPoints(600);
        Progress.CurrentSave.Cars.Add("ModelHotrod");
        Progress.CurrentSave.Races.Add("Airport");
        Progress.CurrentSave.DisableSound = true;
        // One click on the language button changes English to Italian, and the restart reads that
        // back.
        Click("LanguageButton");
        var name = Progress.CurrentSave.PlayerName;
        // The stored save string contains no plain Money text.
        Assert.DoesNotContain("Money", PlayerPrefs.GetString("PlayerSaveData"));

        Boot();

        var save = Progress.CurrentSave;
        // 600 XP reads back as level 2.
        Assert.Equal(new[] { 700, 600, 2 }, new[] { Progress.GetRealMoney(), Progress.GetRealXpPoints(), save.XpLevel });
        Assert.Equal(new[] { "ModelSnake", "ModelHotrod" }, save.Cars);
        Assert.Equal(new[] { "Park", "Airport" }, save.Races);
        Assert.Equal(name, save.PlayerName);
        Assert.Equal("Italian", save.CurrentLanguage);
        Assert.True(save.DisableSound);
        Assert.False(save.DisableMusic);
        Assert.Equal("700", Label("MainPanel(Clone)/MoneyLabel"));
    }

    [Theory]
    [InlineData(499, 1)]
    [InlineData(500, 2)]
    [InlineData(1500, 3)]
    [InlineData(2999, 3)]
    [InlineData(3000, 4)]
    [InlineData(5000, 5)]
    [InlineData(8000, 6)]
    [InlineData(12000, 7)]
    [InlineData(20000, 8)]
    [InlineData(90000, 8)]
    public void XpPointsMoveTheLevelAtItsThresholds(int points, int level)
    {
        Progress.AddXpPoints(points);
        Assert.Equal(level, Progress.GetCurrentXpLevel());
        Assert.Equal(level, Progress.CurrentSave.XpLevel);
    }

    [Fact]
    public void TheGarageBarShowsTheProgressToTheNextLevel()
    {
        Progress.AddMoneyAndXpPoints(0, 1000);
        Click("SingleGameButton");
        // 1000 XP is halfway from level 2 at 500 to level 3 at 1500, so the bar reads 0.5. At
        // 20000 XP, the top level, progress is 0.
        Assert.Equal(0.5f, Player.Find("LevelProgressBar").GetComponent<UISlider>().value, 3);
        Assert.Equal("Level 2", Label("PlayerLevelLabel"));
        Progress.AddXpPoints(19000);
        Assert.Equal(0, Progress.GetXpNextLevelProgress());
        // Removing more XP than the player holds still succeeds and leaves 0.
        Assert.True(Progress.RemoveXpPoints(30000));
        Assert.Equal(0, Progress.GetRealXpPoints());
    }

    [Fact]
    public void MoneyCannotGoBelowZero()
    {
        Progress.AddMoney(100);
        // Removing more money than the player holds fails and leaves the 100, so removing exactly
        // 100 afterwards succeeds.
        Assert.False(Progress.RemoveMoney(101));
        Assert.True(Progress.RemoveMoney(100));
        Assert.Equal(0, Progress.GetRealMoney());
    }
}
