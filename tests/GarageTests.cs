/*
 * Checks the garage reached by the constructor's SingleGameButton click: stepping through the
 * cars, the lock view and its prices, buying a car, the not-enough-money dialog and when the track
 * select may open. On a fresh save Snake, the car shown first, is owned, while Hot Rod and Cobra
 * are not.
 */
using Assets.Scripts.Game.Cars;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Runs after the base constructor has booted the game, so every test starts in the garage.
    /// </summary>
    public GarageTests()
    {
        Click("SingleGameButton");
    }

    private void ShowCar(int steps)
    {
        // Each step is one right-arrow click, so ShowCar(1) shows Hot Rod, the first car after the
        // starting one.
        for (var i = 0; i < steps; i++)
            Click("RightArrowButton");
    }

    [Fact]
    public void NextAndPreviousStepThroughTheSixCarsAndWrap()
    {
        var names = new[] { "Hot Rod", "Cobra", "Rhino", "Knight", "Comet", "Snake" };
        // Six clicks pass every car and wrap back to the one shown at start, so the last name is
        // Snake.
        foreach (var name in names)
        {
            Click("RightArrowButton");
            Assert.Equal(name, Label("CarNameLabel"));
        }
        Assert.Equal("Snake_Garage", Game.GarageManager.CurrentCar);
        Assert.Equal(0.65f, Player.Find("_speed/Slider").GetComponent<UISlider>().value, 3);
        Assert.Equal(0.45f, Player.Find("_acceleration/Slider").GetComponent<UISlider>().value, 3);
        Assert.Equal(0.4f, Player.Find("_strength/Slider").GetComponent<UISlider>().value, 3);
        Assert.Equal("Max speed", Label("_speed/NameLabel"));

        Click("LeftArrowButton");
        Assert.Equal("Comet", Label("CarNameLabel"));
        Assert.True(IsActive("CarPlacer/Model_Comet_Garage(Clone)"));
        Assert.False(IsActive("CarPlacer/Model_Snake_Garage(Clone)"));
        Assert.Equal(0.4f, Player.Find("_control/Slider").GetComponent<UISlider>().value, 3);
        // The in-game name lacks the _Garage suffix that CurrentCar carried for Snake.
        Assert.Equal("Comet", Game.GarageManager.GetCurrentIngameCar());
    }

    [Fact]
    public void TheLockViewShowsOwnershipPriceOrTheLevelNeeded()
    {
        Assert.False(IsActive("CarLockedView/RootWidget"));
        ShowCar(1);
        Assert.True(IsActive("CarLockedView/RootWidget"));
        Assert.True(Player.Find("LockedSprite").GetComponent<UISprite>().enabled);
        // At level 1 Hot Rod still needs level 2, so only the early-access price of 20000 is
        // offered.
        Assert.Equal("Need level 2", Label("LockedLabel"));
        Assert.Equal("Buy now 20000 $", Label("BuyNowButtonLabel"));

        Progress.AddXpPoints(500);
        // 500 XP reaches level 2, and the lock view refreshes only when the car is shown again,
        // hence left and then right.
        Click("LeftArrowButton");
        Click("RightArrowButton");
        Assert.False(Player.Find("LockedSprite").GetComponent<UISprite>().enabled);
        Assert.Equal("Locked 10000$ to buy", Label("LockedLabel"));
        Assert.Equal("Buy 10000 $", Label("BuyNowButtonLabel"));
    }

    [Theory]
    [InlineData(0, 20000)]
    [InlineData(500, 10000)]
    public void BuyingACarCostsEarlyAccessPriceBelowItsLevelAndPriceAtIt(int xpPoints, int price)
    {
        // Both cases start with 25000, leaving 5000 at level 1 or 15000 at level 2 after the
        // purchase.
        Progress.AddMoneyAndXpPoints(25000, xpPoints);
        ShowCar(1);
        Click("BuyNowButton");
        Assert.Equal(25000 - price, Progress.GetRealMoney());
        Assert.Contains("ModelHotrod", Progress.CurrentSave.Cars);
        Assert.False(IsActive("CarLockedView/RootWidget"));
        Assert.Equal((25000 - price).ToString(), Label("GaragePanel(Clone)/MoneyLabel"));

        // Booting again on the same save folder proves the purchase was stored.
        Boot();
        Assert.Contains("ModelHotrod", Progress.CurrentSave.Cars);
    }

    [Fact]
    public void TooLittleMoneyOpensTheAskDialogWhoseYesOpensTheShopAndNoClosesIt()
    {
        // This is one short of the 20000 early-access price for Hot Rod.
        Progress.AddMoney(19999);
        ShowCar(1);
        Click("BuyNowButton");
        Assert.Equal(19999, Progress.GetRealMoney());
        Assert.DoesNotContain("ModelHotrod", Progress.CurrentSave.Cars);
        Assert.True(IsOpen("AskDialogPanel"));
        Assert.Equal("Not enough money. Go to the shop?", Label("WindowText"));
        Click("NoButton");
        Assert.False(IsOpen("AskDialogPanel"));
        Assert.False(IsOpen("ShopPanel"));

        Click("BuyNowButton");
        Click("YesButton");
        Assert.True(IsOpen("ShopPanel"));
        Assert.False(IsOpen("AskDialogPanel"));
    }

    [Fact]
    public void SelectTrackOpensRaceSelectOnlyForAnOwnedCar()
    {
        // Two steps show Cobra, which is not owned, so the garage stays open; four more make six,
        // wrapping to Snake, which opens race select.
        ShowCar(2);
        Click("SelectTrackButton");
        Assert.False(IsOpen("RaceSelectPanel"));
        Assert.True(IsOpen("GaragePanel"));
        ShowCar(4);
        Click("SelectTrackButton");
        Assert.True(IsOpen("RaceSelectPanel"));
        Assert.False(IsOpen("GaragePanel"));
    }
}
