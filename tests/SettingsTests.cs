using System.Collections.Generic;
using com.telrovex.debug;
using UnityEngine;
using Xunit;

// J32-J36: settings, language, sound, the debug console, camera and screen, through the scene as the example builds it.
public class SettingsTests : SceneTest
{
    static string[] Pin(string pin)
    {
        var lines = new List<string>();
        foreach (var digit in pin) lines.Add("ConsoleActivator.PressCell " + digit);
        lines.Add("wait 0.1");
        return lines.ToArray();
    }

    [Fact]
    public void ConsoleOpensOnlyOnItsPinAndCommandsReachTheirHandlers()
    {
        var scene = TruckersScene.Build();
        Play(Pin("1234"));
        Assert.Contains("no object camPosition", Play("set camPosition 5"));

        Play(Pin("0842"));
        Play("press DebugConsole/outputShowButton", "set camPosition 5", "press camPosition", "press setShopScheme");
        Assert.Equal(5f, scene.Get<CamControl>().customCamPosX);
        Assert.Contains("outputConsoleText: Camera position setted to 5", Play("screen"));
        Assert.True(PlayerPrefs.HasKey("savedSchemeKey_" + DeviceDetector.GetDeviceHash()));
        Assert.Contains("row/npush/label: npush", Play("screen"));

        Play("press DebugConsole/clearButton", "press DebugConsole/closeButton");
        Assert.DoesNotContain("camPosition", Play("screen"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void ACellSendsItsCommandWithTheTypedTextAsOneParameter()
    {
        var scene = TruckersScene.Build();
        var models = new List<CommandModel>();
        scene.Container.Resolve<IDebugConsole>().OnCommand += models.Add;
        Play(Pin("0842"));
        Play("press buy_coins", "set buy_coins \"pack of coins\"", "press buy_coins");
        Assert.Equal("buy_coins", models[0].Name);
        Assert.Empty(models[0].Parameters);
        Assert.Equal("buy_coins", models[1].Name);
        Assert.Equal("pack of coins", models[1].GetString("0"));
    }

    [Fact]
    public void TheShopSchemeIsReadUnderTheDeviceHashItWasSavedUnder()
    {
        var scene = TruckersScene.Build();
        PlayerPrefs.SetInt(DeviceDetector.DEVICE_HASH_KEY, 42);
        PlayerPrefs.SetInt("savedSchemeKey_42", (int)ShopScheme.IOS);
        Assert.Equal(ShopScheme.IOS, scene.Container.Resolve<IBootstrapManager>().GetShopScheme());
    }
}
