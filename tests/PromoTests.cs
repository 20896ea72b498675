using System;
using System.IO;
using System.Net;
using Xunit;

// J24-J26: promotions, promocodes and the subscription, through the scene as the example builds it; the promocode and
// subscription server is the stand-in program (stubs/PromoServer), started here on a port of its own.
public class PromoTests : SceneTest, IDisposable
{
    const string Window = "Canvas/PromocodeWindow/";
    readonly string _codes = Path.GetTempFileName();
    readonly HttpListener _server;

    public PromoTests()
    {
        File.WriteAllLines(_codes, new[] { "GIFT 5;jump_tokens;100;money" });
        _server = PromoServer.Start(_codes, "http://localhost:18080/");
        Environment.SetEnvironmentVariable("PROMOCODE_URI", "http://localhost:18080/?key={0}&test={1}");
        Environment.SetEnvironmentVariable("SUBSCRIPTION_SERVER_URL", "http://localhost:18080");
    }

    public new void Dispose()
    {
        _server.Close();
        base.Dispose();
    }

    static string Apply(string code) => Play("set " + Window + "promocodeInput " + code, "press " + Window + "applyButton", "wait 1", "screen");

    [Fact]
    public void PromocodeAddsItsCoinsAndTokensOnceAndShowsThem()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Play("UI.SetLanguage 0", "UI.ShowPromocodeWindow");
        var screen = Apply("GIFT");
        Assert.Equal((100, 5), (model.Coins, model.JumpTokens));
        Assert.Contains(Window + "PromocodeRewardWindow/coinsCount: 100", screen);
        Assert.Contains(Window + "PromocodeRewardWindow/tokensCount: 5", screen);
        Assert.Contains("GIFT 5;jump_tokens;100;money used", File.ReadAllText(_codes));

        Assert.Contains("messageText: This promo code has already been used", Apply("GIFT"));
        Assert.Equal((100, 5), (model.Coins, model.JumpTokens));
    }

    [Fact]
    public void UnknownCodeOrNoServerShowsItsMessageAndGivesNothing()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Play("UI.SetLanguage 0", "UI.ShowPromocodeWindow");
        Assert.Contains("messageText: Wrong promo code", Apply("NOPE"));
        Play("wait 3");
        Environment.SetEnvironmentVariable("PROMOCODE_URI", "http://localhost:18081/?key={0}&test={1}");
        Assert.Contains("messageText: The server is unavailable", Apply("GIFT"));
        Assert.Equal((0, 0), (model.Coins, model.JumpTokens));
    }
}
