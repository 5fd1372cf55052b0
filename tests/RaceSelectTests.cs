/*
 * Opens the race select screen with a chosen amount of money and XP, then checks the four race
 * tiles. It looks at names, icons, locks, level needs, buy prices and the outline colour that
 * marks the selected tile. The tests cover picking a locked race, buying one at either price, and
 * starting a race with the car chosen in the garage.
 */
using UnityEngine;
using Xunit;

public class RaceSelectTests : GameTest
{
    private static Color Outline(int tile)
    {
        return Player.Find("Race" + tile + "/BackgroundOutline").GetComponent<UISprite>().color;
    }

    private void OpenRaceSelect(int money, int xpPoints)
    {
        // Money and XP are added before the screens open, so the tiles are built from the updated
        // save.
        Progress.AddMoneyAndXpPoints(money, xpPoints);
        Click("SingleGameButton");
        Click("SelectTrackButton");
    }

    [Fact]
    public void TilesShowTheFourRacesAndTheOpenedOneIsSelected()
    {
        OpenRaceSelect(0, 0);
        // The selected tile is outlined in this colour. Picking a locked tile asks to buy it
        // instead, greys that tile's outline and turns the old one white.
        var orange = new Color(1, 0xA4 / 255f, 0);
        Assert.Equal(new[] { "Parking", "Airport", "City Roof", "Sky Arena" }, new[] { Label("Race1/NameLabel"), Label("Race2/NameLabel"), Label("Race3/NameLabel"), Label("Race4/NameLabel") });
        Assert.Equal("AirportIcon", Player.Find("Race2/IconSprite").GetComponent<UISprite>().spriteName);
        Assert.False(IsActive("Race1/LockWidget"));
        Assert.True(IsActive("Race2/LockWidget"));
        Assert.Equal("Need level 3", Label("Race3/LockWidget/LevelRequirementLabel"));
        Assert.Equal("Buy now 15000$", Label("Race4/LockWidget/BuyButton/BuyButtonLabel"));
        Assert.Equal(orange, Outline(1));

        Click("Race2/SelectButton");
        Assert.True(IsOpen("AskDialogPanel"));
        Assert.Equal(Color.gray, Outline(2));
        Assert.Equal(Color.white, Outline(1));
        Click("NoButton");
        Click("Race1/SelectButton");
        Assert.Equal(orange, Outline(1));

        Click("RaceSelectPanel(Clone)/BackButton");
        Assert.True(IsOpen("GaragePanel"));
        Assert.False(IsOpen("RaceSelectPanel"));
        // After the screen is left, only one handler is still on OnMoneyChanged, which shows the
        // panel removed the handler it added.
        Assert.Single(Progress.OnMoneyChanged.GetInvocationList());
    }

    [Theory]
    [InlineData(0, 8000)]
    [InlineData(500, 5000)]
    public void ALockedRaceIsBoughtForEarlyAccessPriceBelowItsLevelAndPriceAtIt(int xpPoints, int price)
    {
        OpenRaceSelect(9000, xpPoints);
        // At 0 XP the player is below the Airport's level and pays the 8000 early price. At 500 XP
        // the price falls to 5000, so the 9000 starting money leaves 1000 or 4000.
        Assert.Equal(xpPoints == 0 ? "Buy now 8000$" : "Buy 5000$", Label("Race2/LockWidget/BuyButton/BuyButtonLabel"));
        Click("Race2/LockWidget/BuyButton");
        Assert.Equal(9000 - price, Progress.GetRealMoney());
        Assert.Contains("Airport", Progress.CurrentSave.Races);
        Assert.False(IsActive("Race2/LockWidget"));
        Assert.Equal(new Color(1, 0xA4 / 255f, 0), Outline(2));
        Assert.False(IsOpen("AskDialogPanel"));
    }

    [Fact]
    public void StartRaceLoadsTheSelectedRaceWithTheGaragesCar()
    {
        Progress.CurrentSave.Cars.Add("ModelCobra");
        OpenRaceSelect(8000, 0);
        Click("BackButton");
        // The two right-arrow presses in the garage leave the added Cobra selected; the race then
        // spawns it and the PlayerCar setting records it.
        Click("RightArrowButton");
        Click("RightArrowButton");
        Click("SelectTrackButton");
        Click("Race2/LockWidget/BuyButton");
        Click("StartRaceButton");
        Host.Frame();
        Assert.Equal("RaceSceneAirport", Player.RaceScenes[1]);
        Assert.NotNull(Level);
        // Starting the race swaps scenes: the garage manager is gone, and the loading screen is
        // hidden again once the level is running.
        Assert.Null(Game.GarageManager);
        Assert.Equal("Model_Cobra(Clone)", Level.PlayerCar.name);
        Assert.Equal("Cobra", Progress.GetSetting("PlayerCar"));
        Assert.False(IsOpen("RaceSelectPanel"));
        Assert.False(Game.LoadingScreen.activeSelf);
    }
}
