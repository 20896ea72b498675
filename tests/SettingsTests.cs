/*
 * Checks the debug console and its commands, saved settings, language, music and engine volume,
 * main-thread dispatch, camera backs and the load screen on a fresh scene in each test. Pin turns
 * a digit string into console cell presses followed by a short wait, so tests can try a wrong pin
 * and the accepted one. Restart checks quit with EngineLoop.ApplicationQuit and rebuild, so
 * settings are read back from the test's data folder.
 */
using System.Collections.Generic;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J32-J36: settings, language, sound, the debug console, camera and screen, through the scene as the example builds it.
public class SettingsTests : SceneTest
{
    /// <summary>
    /// Each character becomes one PressCell line, and the final 0.1-second wait lets the console
    /// open before the next input.
    /// </summary>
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
        // With a wrong pin no console opens, so its camPosition field does not exist.
        Assert.Contains("no object camPosition", Play("set camPosition 5"));

        Play(Pin("0842"));
        // camPosition 5 sets CamControl's customCamPosX and prints a confirmation. setShopScheme
        // stores a PlayerPrefs key tied to the device hash.
        Play("press DebugConsole/outputShowButton", "set camPosition 5", "press camPosition", "press setShopScheme");
        Assert.Equal(5f, scene.Get<CamControl>().customCamPosX);
        Assert.Contains("outputConsoleText: Camera position setted to 5", Play("screen"));
        Assert.True(PlayerPrefs.HasKey("savedSchemeKey_" + DeviceDetector.GetDeviceHash()));
        Assert.Contains("row/npush/label: npush", Play("screen"));

        Play("press DebugConsole/clearButton", "press DebugConsole/closeButton");
        // Clearing and closing remove the console rows from the screen.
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
        // An empty field sends no parameters. Quoted text with spaces arrives as a single
        // parameter named "0".
        Play("press buy_coins", "set buy_coins \"pack of coins\"", "press buy_coins");
        Assert.Equal("buy_coins", models[0].Name);
        Assert.Empty(models[0].Parameters);
        Assert.Equal("buy_coins", models[1].Name);
        Assert.Equal("pack of coins", models[1].GetString("0"));
    }

    [Fact]
    public void SettingsAreSavedAppliedAndRestoredOnTheirScaleAtTheNextStart()
    {
        var scene = TruckersScene.Build();
        Play("UI.SetMusicVolume 100", "UI.SetEngineVolume 50", "UI.SetFPS 30", "UI.SetDayAndNight true");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(1.5f, RenderSettings.ambientIntensity);
        // Volumes are halved: music at 100 gives track volume 0.5, and engine 50 gives 0.25.
        Assert.All(scene.Get<Music>().music, track => Assert.Equal(0.5f, track.volume));
        EngineLoop.ApplicationQuit();

        // Reset so the 1.5 after rebuilding must come from the saved day-and-night setting.
        RenderSettings.ambientIntensity = 1f;
        scene = TruckersScene.Build();
        var ui = scene.Get<UI>();
        Assert.Equal(100f, ui.musicVolume.value);
        Assert.Equal(50f, ui.engineVolume.value);
        Assert.True(ui.FPS30.isOn && !ui.FPS60.isOn && ui.dayOn.isOn && !ui.dayOff.isOn);
        Assert.Equal(1.5f, RenderSettings.ambientIntensity);
        Assert.Equal(0.25f, scene.Container.Resolve<IAudioManager>().EngineVolume);
        // At start the saved 30 waits for the counter, which shows 20 while the rate stays 60
        // until 21 seconds pass.
        Assert.Equal("FPS: 20", Label("Canvas/fps").text);
        Assert.Equal(60, Application.targetFrameRate); // while the counter measures
        Play("wait 21");
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void LabelsAndTextsFollowTheChosenLanguageAcrossARestart()
    {
        var scene = TruckersScene.Build();
        var texts = scene.Container.Resolve<ILocalizationProvider>();
        Assert.Equal("Музыка", Label("Canvas/settings/settings.music").text);
        Play("UI.SetLanguage 0");
        Assert.Equal("Music", Label("Canvas/settings/settings.music").text);
        Assert.Equal(Localization.LanguageEnum.Us, texts.CurrentLanguage);
        Assert.Equal("The trunk is empty", texts.GetLocalization("locationUI.generalLocation.emptyTrunk"));
        // An unknown key comes back as itself.
        Assert.Equal("no.such.key", texts.GetLocalization("no.such.key"));
        EngineLoop.ApplicationQuit();

        scene = TruckersScene.Build();
        Assert.Equal("Engine", Label("Canvas/settings/settings.engine").text);
        Play("UI.SetLanguage 1");
        Assert.Equal("Кузов пуст", scene.Container.Resolve<ILocalizationProvider>().GetLocalization("locationUI.generalLocation.emptyTrunk"));
    }

    [Fact]
    public void TracksPlayOneAfterAnotherAndVolumesReachMusicAndEngine()
    {
        var scene = TruckersScene.Build();
        var tracks = scene.Get<Music>().music;
        Assert.True(tracks[0].isPlaying);
        // A track ends after 61 seconds and the next one plays; StartNextMusic advances one more.
        Play("wait 61");
        Assert.True(tracks[1].isPlaying && !tracks[0].isPlaying);
        Play("Music.StartNextMusic");
        Assert.True(tracks[2].isPlaying && !tracks[1].isPlaying);

        var car = scene.Get<CarControl>();
        car.wheelControl.mWheels[0].collider.attachedRigidbody.angularVelocity = -15f; // rpm 2.5: volume 0.5
        Play("UI.SetEngineVolume 100", "wait 0.1");
        // At engine volume 100 on the half scale, the 0.5 from the wheel speed becomes 0.25.
        Assert.Equal(0.25f, car.engineSound.volume, 3);
        Play("UI.SetMusicVolume 40");
        // Music 40 on the half scale gives 40 / 100 × 0.5 = 0.2.
        Assert.Equal(0.2f, tracks[2].volume, 3);
        Assert.True(GameObject.Find("Services").transform.Find("button").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ACallbackThatFailsOnTheMainThreadIsLogged()
    {
        var scene = TruckersScene.Build();
        scene.Container.Resolve<CrossThreadDispatcher>().CallInMainThread(() => throw new System.InvalidOperationException("queued work failed"));
        Play("wait 0.1");
        // The thrown exception is expected in Log rather than escaping the wait.
        Assert.Contains("queued work failed", Log);
    }

    [Fact]
    public void CameraTakesThePlacesBacksFollowsAndFadesAndTheScreenPausesAndLoads()
    {
        // Restored in finally, so later tests see 1920.
        Screen.width = 2400;
        try
        {
            var scene = TruckersScene.Build();
            var cam = scene.Get<CamControl>();
            Play("UI.Play", "UI.EnterGarage");
            Assert.True(cam.allBacks[1].gameObject.activeSelf && !cam.allBacks[2].gameObject.activeSelf);
            Play("UI.exitGarage", "place Jeep 2 0", "wait 0.1");
            // Leaving the garage with the Jeep at x 2 switches from back 1 to back 2, and the
            // camera follows to x 2.
            Assert.True(cam.allBacks[2].gameObject.activeSelf && !cam.allBacks[1].gameObject.activeSelf);
            Assert.Equal(2f, cam.transformObj.position.x, 3);

            Play("CamControl.SetBack Backs/back1", "wait 1");
            // SetBack enables the chosen back's Canvas and disables the first.
            Assert.True(cam.allBacks[1].GetComponent<Canvas>().enabled);
            Assert.False(cam.allBacks[0].GetComponent<Canvas>().enabled);
            Assert.Equal(0.8f, GameObject.Find("Backs").transform.localScale.x, 3);
            Assert.Equal(165f, scene.Get<UIGridLayoutCanvasScaler>().Width, 3);

            var load = scene.Get<ADS>().gameLoadImg;
            Play("ADS.StartGame", "GamePause.On");
            // While paused, the load fill stays below 0.1 through two seconds. After unpausing and
            // six seconds, the load image hides.
            var fill = load.image.fillAmount;
            Play("wait 2");
            Assert.Equal(fill, load.image.fillAmount);
            Assert.True(fill < 0.1f && load.loadImage.activeSelf);
            Play("GamePause.Off", "wait 6");
            Assert.False(load.loadImage.activeSelf);
        }
        finally
        {
            Screen.width = 1920;
        }
    }
}
