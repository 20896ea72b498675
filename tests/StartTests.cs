/*
 * Builds the truckers scene and checks start-up, persistence across a restart, and the coin and
 * jump-token labels. Persistence is tested by writing to the world model, calling
 * EngineLoop.ApplicationQuit and building a second scene whose model must hold the same values.
 * The assembly attribute turns off parallel test runs for every test class, since tests share
 * scene objects, PlayerPrefs and settings such as Application.internetReachability.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1-J3: the start, progress across a restart, coins and jump tokens, through the scene as the
// example builds it.
public class StartTests : SceneTest
{
    [Fact]
    public void GameStartsAndPlayLeavesTheMenuWithoutErrors()
    {
        var scene = TruckersScene.Build();
        Play("UI.Play", "wait 1");
        // After UI.Play and one wait the menu is off, the scene's CarControl is the current car,
        // and the screen lists moneyText at 0.
        Assert.False(scene.Get<Game>().MenuEnabled);
        Assert.Same(scene.Get<CarControl>(), scene.Get<Game>().CurrentCar);
        Assert.Contains("Canvas/moneyText: 0", Play("screen"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void CoinsTokensAndPurchasesSurviveARestart()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        model.AddCoins(500);
        model.AddJumpTokens(3);
        model.SetPurchased("JEEP");
        EngineLoop.ApplicationQuit();

        scene = TruckersScene.Build();
        model = scene.Container.Resolve<IWorldModel>();
        Assert.Equal(500, model.Coins);
        Assert.Equal(3, model.JumpTokens);
        Assert.True(model.IsPurchased("JEEP"));
        // The label reads 500 straight after the rebuild, so the UI starts from the restored
        // model.
        Assert.Equal("500", Label("Canvas/moneyText").text);
    }

    [Fact]
    public void CoinsAndTokensReachTheScreenAndOverdraftsAreRefused()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        var tokens = Label("Canvas/jumpTokenText");
        // With 0 tokens the token label starts hidden; it shows once tokens are added.
        Assert.False(tokens.gameObject.activeSelf);

        model.AddCoins(250);
        model.AddJumpTokens(2);
        Assert.Equal("250", Label("Canvas/moneyText").text);
        Assert.True(tokens.gameObject.activeSelf);
        Assert.Equal("2", tokens.text);

        // Withdrawals larger than the balance return false and change nothing. Exact ones succeed:
        // 250 - 50 leaves 200, and taking both tokens hides the label again.
        Assert.False(model.TryToWithdrawCoins(1000));
        Assert.False(model.TryToWithdrawJumpTokens(3));
        Assert.Equal(250, model.Coins);
        Assert.True(model.TryToWithdrawCoins(50));
        Assert.True(model.TryToWithdrawJumpTokens(2));
        Assert.Equal("200", Label("Canvas/moneyText").text);
        Assert.False(tokens.gameObject.activeSelf);
    }
}
