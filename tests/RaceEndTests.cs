/*
 * Plays a started race to its end and checks the results screen and what it pays. Each test starts
 * from the race the constructor begins. A wreck is made with MakeDamage(100) and only counts after
 * Host.Frame runs. The tests check when the race ends, how places, points, money and XP are given
 * out, and that X2 pays again only for a finished ad.
 */
using System.Linq;
using Assets.Scripts.Game.Cars;
using Assets.Scripts.Game.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RaceEndTests : GameTest
{
    public RaceEndTests()
    {
        StartRace();
    }

    /// <summary>Wrecks the rivals in turn, one a frame, as GameLevelManager handles one wreck a frame.</summary>
    private void WreckRivals(int count)
    {
        // ToList takes the rivals before any of them is damaged, so wrecking one inside the loop
        // cannot change the set being walked. Take(4) wrecks every rival in the five-car field.
        foreach (var rival in Level.Cars.Where(c => c != Level.PlayerCar).Take(count).ToList())
        {
            rival.MakeDamage(100);
            Host.Frame();
        }
        // One more frame after the last wreck lets the level react to it, so callers can check the
        // race state straight away.
        Host.Frame();
    }

    private void AssertTheResultsReplacedTheHud()
    {
        Assert.True(Level.RaceFinished);
        Assert.False(IsOpen("GameHudPanel"));
        Assert.True(IsOpen("RaceResultsPanel"));
    }

    [Fact]
    public void TheRaceEndsWhenThePlayerIsWrecked()
    {
        Level.PlayerCar.MakeDamage(100);
        Host.Frame();
        AssertTheResultsReplacedTheHud();
    }

    [Fact]
    public void TheRaceEndsWhenOnlyThePlayerIsLeft()
    {
        // With three of the four rivals out, two cars are still running, so the race goes on and
        // the level clock keeps advancing.
        WreckRivals(3);
        Assert.False(Level.RaceFinished);
        Assert.Equal(3, Level.OutCars.Count);
        var time = Level.LevelTime;
        Host.Frame();
        Assert.True(Level.LevelTime > time);
        // Wrecking the last rival leaves only the player, and that alone ends the race.
        WreckRivals(1);
        AssertTheResultsReplacedTheHud();
    }

    [Fact]
    public void ResultsRankTheCarsAndPayThePlayersPlaceIntoTheSave()
    {
        WreckRivals(4);
        var places = Player.Find("RaceResultsPlayersGrid").GetComponentsInChildren<UiRaceResultPlayerItem>().Select(item => item.PlaceLabel.text);
        // The place labels are sorted first, so this checks that the five cars hold places 1 to 5
        // once each, in whatever order the grid lists them.
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, places.OrderBy(place => place));
        Assert.Equal("1", Label("0_player_stat/PlaceLabel"));
        Assert.Equal(Progress.CurrentSave.PlayerName, Label("0_player_stat/NameLabel"));
        // First place is worth 80 points, 1000 money and 80 XP, paid straight into the save; the
        // main menu shows the money after exit.
        Assert.Equal("80", Label("0_player_stat/PointsLabel"));
        Assert.Equal("1000", Label("MoneyEarnedLabel"));
        Assert.Equal("80", Label("XPPointsLabel"));
        Assert.Equal(1000, Progress.GetRealMoney());
        Assert.Equal(80, Progress.GetRealXpPoints());
        Assert.True(IsActive("X2Button"));

        Click("ButtonsBottomGrid/ExitButton");
        Host.Frame();
        Assert.True(IsOpen("MainPanel"));
        Assert.False(IsOpen("RaceResultsPanel"));
        Assert.Equal("1000", Label("MainPanel(Clone)/MoneyLabel"));
    }

    [Fact]
    public void EliminatedCarsArePlacedByTheOrderTheyWentOutAndTheOthersByHealth()
    {
        WreckRivals(2);
        // The player's two hits of 60 add up to 120, which wrecks it and ends the race. The two
        // rivals still running, at 100 and 70 health, rank above it, so the player is third and is
        // paid 600 money and 60 XP.
        Level.PlayerCar.MakeDamage(60);
        Level.Cars.First(c => c != Level.PlayerCar).MakeDamage(30);
        Host.Frame();
        Level.PlayerCar.MakeDamage(60);
        Host.Run(0.1f);
        Assert.Equal(Level.OutCars[0].PlayerName, Label("5_player_stat/NameLabel"));
        Assert.Equal("40", Label("5_player_stat/PointsLabel"));
        Assert.Equal(Level.OutCars[1].PlayerName, Label("4_player_stat/NameLabel"));
        Assert.Equal("50", Label("4_player_stat/PointsLabel"));
        Assert.Equal("70", Label("1_player_stat/PointsLabel"));
        Assert.Equal(Progress.CurrentSave.PlayerName, Label("2_player_stat/NameLabel"));
        Assert.Equal("3", Label("2_player_stat/PlaceLabel"));
        Assert.Equal("600", Label("MoneyEarnedLabel"));
        Assert.Equal(600, Progress.GetRealMoney());
        Assert.Equal(60, Progress.GetRealXpPoints());
    }

    [Theory]
    [InlineData(ShowResult.Finished, 2000, 160)]
    [InlineData(ShowResult.Skipped, 1000, 80)]
    public void X2ShowsAnAdAndPaysTheSameAgainOnlyWhenItFinishes(ShowResult result, int money, int xpPoints)
    {
        // Only Finished doubles first place's 1000 money and 80 XP; in either case the results
        // close to the main menu.
        Advertisement.Result = result;
        WreckRivals(4);
        Click("X2Button");
        Host.Run(0.2f);
        Assert.Equal(money, Progress.GetRealMoney());
        Assert.Equal(xpPoints, Progress.GetRealXpPoints());
        Assert.True(IsOpen("MainPanel"));
        Assert.False(IsOpen("RaceResultsPanel"));
    }

    [Fact]
    public void X2IsHiddenWhenNoAdIsReady()
    {
        Advertisement.Ready = false;
        WreckRivals(4);
        Assert.False(IsActive("X2Button"));
    }
}
