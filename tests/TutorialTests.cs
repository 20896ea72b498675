/*
 * Exercises the tutorial through Nika's dialog. Triggers, console commands and button presses
 * start and advance lessons, and the tests read the dialog text on screen, the Tutorial
 * component's segment state and messages raised on IGlobalMessages. Expected texts are looked up
 * through ILocalizationProvider rather than written out, so the assertions follow the localization
 * tables. A lesson that must not repeat is completed, then EngineLoop.ApplicationQuit runs and the
 * scene is built again. The same quit-and-rebuild step lets one test start the furniture lesson
 * from a value stored in the world property.
 */
using System.Collections.Generic;
using com.dalrenia.utils;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

// J21: the tutorial's lessons with the guide Nika, their commands and rules, the help overlay and the
// first-travel hiding, through the scene as the example builds it.
public class TutorialTests : SceneTest
{
    /// <summary>
    /// Screen entries for Nika's dialog contain this path, matched as "/Nika/nika/text: " followed
    /// by the shown text.
    /// </summary>
    const string Dialog = "/Nika/nika";

    /// <summary>
    /// Gives the localized string for a key, which is what the screen shows.
    /// </summary>
    static string Text(ILocalizationProvider l, string key) => l.GetLocalization(key);

    [Fact]
    public void TheCarStartsTheDrivingLessonNikaShowsItsStepsAndItIsNotShownAgain()
    {
        var scene = TruckersScene.Build();
        var l = scene.Container.Resolve<ILocalizationProvider>();
        // OnTriggerEnter2D sent to NikaTrigger with the jeep's wheel collider starts the drive
        // lesson.
        Play("UI.Play", "wait 1", "send NikaTrigger OnTriggerEnter2D Jeep/Wheel0");
        Assert.Contains($"{Dialog}/text: {Text(l, "tutorial.drive.0")}", Play("screen"));
        // Confirms the key resolves to real text, so the screen match above is not passing on the
        // bare key.
        Assert.NotEqual("tutorial.drive.0", Text(l, "tutorial.drive.0"));
        // Only the first step highlights the gear slider; after next it is no longer found as an
        // active object.
        Assert.True(GameObject.Find("Canvas/gearSlider/highlight").activeSelf);
        Play("press Nika/nika/next");
        Assert.Contains($"{Dialog}/text: {Text(l, "tutorial.drive.1")}", Play("screen"));
        Assert.Null(GameObject.Find("Canvas/gearSlider/highlight"));
        Play("press Nika/nika/next");
        // The second next ends the lesson, leaving no dialog text and driveLearning completed.
        Assert.DoesNotContain($"{Dialog}/text", Play("screen"));
        Assert.True(scene.Get<Tutorial>().IsSegmentCompleted("driveLearning"));
        EngineLoop.ApplicationQuit();

        // After a restart the same trigger shows nothing, so completion is kept.
        TruckersScene.Build();
        Play("wait 1", "send NikaTrigger OnTriggerEnter2D Jeep/Wheel0");
        Assert.DoesNotContain($"{Dialog}/text", Play("screen"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void AMapRouteStartsTheFurnitureLessonAndItsChoiceGoesToTheGameMessages()
    {
        var scene = TruckersScene.Build();
        // Stores the furniture tutorial in the world property and quits, so the rebuilt scene
        // opens that lesson by itself after a wait.
        scene.Container.Resolve<IWorldModel>().GetWorldProperty().Tutorial.GlobalMapTutorial = "TUTOR_FURNITURE_LEARNING";
        EngineLoop.ApplicationQuit();

        scene = TruckersScene.Build();
        var sent = new List<string>();
        // Each message is recorded as its name plus its parameters joined by spaces; GOTO with
        // CRANE gives "GOTO CRANE".
        scene.Container.Resolve<IGlobalMessages>().OnMessage += m => sent.Add(m.Name + " " + string.Join(" ", m.Parameters));
        Play("wait 1");
        var l = scene.Container.Resolve<ILocalizationProvider>();
        var screen = Play("screen");
        Assert.Contains($"{Dialog}/text: {Text(l, "tutorial.furniture.0")}", screen);
        Assert.Contains($"{Dialog}/option0/text: {Text(l, "tutorial.option.go")}", screen);
        // A step with options hides the next button. option0 sends GOTO CRANE and completes the
        // lesson.
        Assert.False(scene.Get<Nika>().nextButton.gameObject.activeSelf);
        Play("press Nika/nika/option0");
        Assert.Equal(new[] { "GOTO CRANE" }, sent);
        Assert.True(scene.Get<Tutorial>().IsSegmentCompleted("furnitureLearning"));
        Assert.DoesNotContain($"{Dialog}/text", Play("screen"));
    }

    [Fact]
    public void ClosingTheMapAfterTheMapLessonsRouteStartsTheFurnitureLesson()
    {
        var l = TruckersScene.Build().Container.Resolve<ILocalizationProvider>();
        // Skips driveLearning, runs the map lesson from its trigger, and closes the map through
        // gameUi between two next presses, after which the furniture lesson opens.
        Play("UI.Play", "wait 1", "Tutorial.SkipSegment driveLearning", "send NikaTriggerMap OnTriggerEnter2D Jeep/Wheel0", "wait 1",
            "press Nika/nika/next", "press Canvas/gameUi", "press Nika/nika/next", "wait 1");
        Assert.Contains($"{Dialog}/text: {Text(l, "tutorial.furniture.0")}", Play("screen"));
    }

    [Fact]
    public void TheHelpButtonOpensTheOverlayTintedAndClosesItAfterItsTimer()
    {
        var scene = TruckersScene.Build();
        var help = scene.Get<ButtonGetHelper>();
        // Help shows a "?" hint and tints the button and its text red. After wait 4 the hint is
        // gone, the colors are back to default, and the button sits at the TutorialManager's
        // hidden-object coordinates.
        Play("wait 1", "press Canvas/HelpButton");
        Assert.Contains("Canvas/HelpBackground/backgroundObject/hint: ?", Play("screen"));
        Assert.Equal(ButtonGetHelper.redColor, help.GetComponent<Image>().color);
        Assert.Equal(ButtonGetHelper.redColor, help.GetComponentInChildren<Text>().color);
        Play("wait 4");
        Assert.DoesNotContain("Canvas/HelpBackground/backgroundObject/hint", Play("screen"));
        Assert.Equal(ButtonGetHelper.defaultColor, help.GetComponent<Image>().color);
        Assert.Equal(scene.Get<TutorialManager>().coordinatesOfHiddenObject, help.transform.position);
    }

    [Fact]
    public void LessonsWaitForTheirRestrictionTheMapActionAndAnEndedLesson()
    {
        var scene = TruckersScene.Build();
        var tutorial = scene.Get<Tutorial>();
        var sent = new List<string>();
        scene.Container.Resolve<IGlobalMessages>().OnMessage += m => sent.Add(m.Name + " " + string.Join(" ", m.Parameters));
        // Before driveLearning is done, the map trigger starts nothing.
        Play("wait 1", "send NikaTriggerMap OnTriggerEnter2D Jeep/Wheel0");
        Assert.False(tutorial.IsActive);
        tutorial.SkipSegment("driveLearning");
        // Once driveLearning is skipped, the trigger sends ENABLE_MAP tutorial, and no other
        // segment can start while this one runs.
        Play("send NikaTriggerMap OnTriggerEnter2D Jeep/Wheel0");
        Assert.Equal(new[] { "ENABLE_MAP tutorial" }, sent);
        Assert.False(tutorial.StartSegment("startCarHud"));
        // Two Next calls reach tutorial.map.1, which has no next button. ContinueToBranch moves it
        // to map.2 and sends TUTORIAL_LEARNING_FURNITURE with no parameters, so the joined string
        // ends in a single space.
        Play("Nika.Next mapLearning", "Nika.Next mapLearning");
        Assert.Equal("tutorial.map.1", tutorial.CurrentStep.Value.textKey);
        Assert.False(scene.Get<Nika>().nextButton.gameObject.activeSelf);
        tutorial.ContinueToBranch("CLOSE_GLOBAL_MAP");
        Assert.Equal("tutorial.map.2", tutorial.CurrentStep.Value.textKey);
        Assert.Equal("TUTORIAL_LEARNING_FURNITURE ", sent[1]);
        // The last Next completes mapLearning, and a completed segment cannot be started again.
        Play("Nika.Next mapLearning");
        Assert.True(tutorial.IsSegmentCompleted("mapLearning"));
        Assert.False(tutorial.StartSegment("mapLearning"));
    }

    [Fact]
    public void LaterSkipsTheLessonAndTheGarageHelperEndsTheRunningStepOnly()
    {
        var scene = TruckersScene.Build();
        var tutorial = scene.Get<Tutorial>();
        // option1 completes furnitureLearning without running it and leaves the tutorial inactive.
        Play("wait 1", "Tutorial.StartSegment furnitureLearning", "press Nika/nika/option1");
        Assert.True(tutorial.IsSegmentCompleted("furnitureLearning"));
        Assert.False(tutorial.IsActive);

        // A custom step is shown under the segment name custom. SkipDialogsIfNeed ends it,
        // LastShownSegment is furnitureLearning again, and furnitureLearningContinue can still
        // start.
        Assert.True(tutorial.CustomStep(new TutorialStep { textKey = "tutorial.hud.0" }));
        Assert.Equal("custom", tutorial.LastShownSegment);
        Play("wait 1", "TutorialGarageHelper.SkipDialogsIfNeed");
        Assert.False(tutorial.IsActive);
        Assert.Equal("furnitureLearning", tutorial.LastShownSegment);
        Assert.True(tutorial.StartSegment("furnitureLearningContinue"));
    }

    [Fact]
    public void TheFactoryKeepsThePlayerInUntilTheFurnitureIsLoaded()
    {
        var scene = TruckersScene.Build();
        var cargo = scene.Get<CargoControl>();
        // With furnitureLearning skipped, entering the garage from the warehouse shows the
        // factoryExit message and keeps CurrentFactory set. Adding a Furniture cargo to
        // CargosInGame lets the next EnterGarage clear it.
        Play("wait 1", "CargoControl.OpenFactory Factories/Warehouse", "Tutorial.SkipSegment furnitureLearning", "CargoControl.EnterGarage");
        Assert.Contains("BaseInfoWindow/infoMessage: " + Text(scene.Container.Resolve<ILocalizationProvider>(), "tutorial.factoryExit"), Play("screen"));
        Assert.NotNull(cargo.CurrentFactory);
        cargo.CargosInGame.Add(Object.Instantiate(cargo.NameToCargoMap["Furniture"]));
        Play("CargoControl.EnterGarage");
        Assert.Null(cargo.CurrentFactory);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void FirstTravelElementsHideWhilePausedUnlessTheConsoleShowsThemAndTheGearHintHidesOnceMoved()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        var speedometer = scene.Get<UI>().speedometrEven;
        var gear = scene.Get<UI>().gearSlider;
        Play("wait 1");
        // Pausing hides the speedometer.
        model.SwitchState(GameState.Paused);
        Assert.False(speedometer.activeSelf);
        // Console cells 0, 8, 4 and 2, then uimap, show the hidden elements while paused; a second
        // uimap hides them again.
        Play("ConsoleActivator.PressCell 0", "ConsoleActivator.PressCell 8", "ConsoleActivator.PressCell 4", "ConsoleActivator.PressCell 2",
            "wait 0.1", "press uimap");
        Assert.True(speedometer.activeSelf);
        Play("press uimap");
        Assert.False(speedometer.activeSelf);
        // Back in Travel the speedometer shows. Setting the gear slider to 2 hides its bg hint and
        // disables the slider.
        model.SwitchState(GameState.Travel);
        Assert.True(speedometer.activeSelf);
        Assert.True(gear.transform.Find("bg").gameObject.activeSelf);
        Play("set Canvas/gearSlider 2");
        Assert.False(gear.transform.Find("bg").gameObject.activeSelf);
        Assert.False(gear.interactable);
    }
}
