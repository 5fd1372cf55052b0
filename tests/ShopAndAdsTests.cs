/*
 * Checks the coin shop and rewarded ads. It covers the pack labels and marks, that money comes
 * only from a processed purchase or a finished ad, and how AdsManager reports results and times
 * out when no ad can be shown. _reports records every value AdWasShown raises, in order.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Shop;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ShopAndAdsTests : GameTest
{
    private readonly List<bool> _reports = new List<bool>();

    [Fact]
    public void TheShopShowsEachPackWithTheStorePriceAndOnlyAPaidPurchaseAddsCoins()
    {
        Click("ShopButton");
        Assert.Equal("$0.01", Label("Item1/PriceLabel"));
        Assert.Equal(new[] { "+1000", "+5000", "+12000", "+30000" }, new[] { Label("Item1/CoinsToAddLabel"), Label("Item2/CoinsToAddLabel"), Label("Item3/CoinsToAddLabel"), Label("Item4/CoinsToAddLabel") });
        Assert.Equal(new[] { false, true, false }, new[] { IsActive("Item1/BestMark"), IsActive("Item2/BestMark"), IsActive("Item2/DiscountMark") });
        Assert.True(IsActive("Item3/DiscountMark"));

        // Clicking a pack adds nothing by itself. The coins arrive only when ProcessPurchase runs
        // for that product, here 12000 for coins_pack_3.
        Click("Item3");
        Assert.Equal(0, Progress.GetRealMoney());
        Game.GameInAppController.ProcessPurchase(new PurchaseEventArgs(GameInAppController.StoreController.products.WithID("coins_pack_3")));
        Assert.Equal(12000, Progress.GetRealMoney());
        Assert.Equal("12000", Label("ShopPanel(Clone)/MoneyLabel"));

        Click("WatchVideoButton");
        // Watching a video from the shop adds 400 money.
        Assert.Equal(12400, Progress.GetRealMoney());
        Click("ShopPanel(Clone)/BackButton");
        Assert.False(IsOpen("ShopPanel"));
        Assert.True(IsOpen("MainPanel"));
        Assert.Single(Progress.OnMoneyChanged.GetInvocationList());
    }

    private void ShowAd()
    {
        // Asks for 100 money and 600 XP; if paid, that is enough XP for level 2.
        Game.AdsManager.ShowRewardedAd(100, 600);
    }

    [Theory]
    [InlineData(ShowResult.Finished, true, 100, 600)]
    [InlineData(ShowResult.Skipped, false, 0, 0)]
    [InlineData(ShowResult.Failed, false, 0, 0)]
    public void ARewardedAdPaysOnlyWhenItFinishes(ShowResult result, bool reported, int money, int xpPoints)
    {
        Advertisement.Result = result;
        Game.AdsManager.AdWasShown += _reports.Add;
        ShowAd();
        Assert.Equal(new[] { reported }, _reports);
        Assert.Equal(money, Progress.GetRealMoney());
        Assert.Equal(xpPoints, Progress.GetRealXpPoints());
        Assert.Equal(xpPoints > 0 ? 2 : 1, Progress.CurrentSave.XpLevel);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void AnAdThatIsNotReadyTimesOutReportingFalseAndASecondPressMeanwhileIsIgnored(bool initialized, bool ready)
    {
        Advertisement.isInitialized = initialized;
        Advertisement.Ready = ready;
        Game.AdsManager.AdWasShown += _reports.Add;
        ShowAd();
        // When the service is not initialized or has no ad ready, the request waits. Nothing is
        // reported by 4.8 seconds and a single false comes by 5.3 seconds, so the second press at
        // 1 second added no report of its own.
        Host.Run(1);
        ShowAd();
        Host.Run(3.8f);
        Assert.Empty(_reports);
        Host.Run(0.5f);
        Assert.Equal(new[] { false }, _reports);
        Assert.Equal(0, Progress.GetRealMoney());

        Advertisement.isInitialized = Advertisement.Ready = true;
        // Once an ad is ready, the same call reports true right away.
        ShowAd();
        Assert.Equal(new[] { false, true }, _reports);
    }
}
