using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1-J3: the start, progress across a restart, coins and jump tokens, through the scene as the
// example builds it.
public class StartTests
{
    public StartTests()
    {
        var data = Path.Combine(Path.GetTempPath(), "truckers-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("TRUCKERS_DATA", data);
        EngineLoop.ResetScene();
    }

    static Text Label(string name) => GameObject.Find("Canvas").transform.Find(name).GetComponent<Text>();

    [Fact]
    public void GameStartsAndPlayLeavesTheMenuWithoutErrors()
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            var scene = TruckersScene.Build();
            Program.Run("UI.Play");
            Program.Run("wait 1");
            Assert.False(scene.Get<Game>().MenuEnabled);
            Assert.Same(scene.Get<CarControl>(), scene.Get<Game>().CurrentCar);
            Assert.Contains("Canvas/moneyText: 0", Program.Run("screen"));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", log.ToString());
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
        Assert.Equal("500", Label("moneyText").text);
    }

    [Fact]
    public void CoinsAndTokensReachTheScreenAndOverdraftsAreRefused()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        var tokens = Label("jumpTokenText");
        Assert.False(tokens.gameObject.activeSelf);

        model.AddCoins(250);
        model.AddJumpTokens(2);
        Assert.Equal("250", Label("moneyText").text);
        Assert.True(tokens.gameObject.activeSelf);
        Assert.Equal("2", tokens.text);

        Assert.False(model.TryToWithdrawCoins(1000));
        Assert.False(model.TryToWithdrawJumpTokens(3));
        Assert.Equal(250, model.Coins);
        Assert.True(model.TryToWithdrawCoins(50));
        Assert.True(model.TryToWithdrawJumpTokens(2));
        Assert.Equal("200", Label("moneyText").text);
        Assert.False(tokens.gameObject.activeSelf);
    }
}
