using UnityEngine;
using Xunit;

// J22-J23: rewarded ads and the shop, through the scene as the example builds it.
public class ShopTests : SceneTest
{
    [Fact]
    public void RewardedAdRewardsOnTheFrameLoopOnceTheVideoEnds()
    {
        TruckersScene.Build();
        Assert.Contains("test=True", Log);
        Play("ADS.ShowAd FuelButton");
        Assert.DoesNotContain("fuel_via_ads", Log);
        Play("wait 1");
        Assert.Contains("fuel_via_ads", Log);
        Assert.Null(GameObject.Find("AppodealAd"));
    }

    [Fact]
    public void ClosedOrUnavailableAdGrantsNothingAndTellsWhy()
    {
        TruckersScene.Build();
        Play("ADS.ShowAd FuelButton", "AppodealAd.Close", "wait 1");
        Assert.Contains("FuelButton cancelled", Log);
        Assert.DoesNotContain("fuel_via_ads", Log);

        Application.internetReachability = NetworkReachability.NotReachable;
        try { Play("ADS.ShowAd FuelButton"); }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        Assert.Contains("Check your internet connection", Play("screen"));
        Play("wait 3");
        Assert.DoesNotContain("Check your internet connection", Play("screen"));
        Assert.DoesNotContain("fuel_via_ads", Log);
    }
}
