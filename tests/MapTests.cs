/*
 * Drives freshly built scenes through Play input lines, then reads the world model, scene
 * components and UI objects to check map travel, map messages, arrows and dots, pinch zoom and
 * racing. Two tests quit with EngineLoop.ApplicationQuit and build again, checking that the world
 * map key and the road name are read back after the restart. Several tests finish by checking that
 * the captured Log has no "Exception" text, so an error the game catches and prints still fails
 * them.
 */
using System.Linq;
using com.dalrenia.utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J19-J20: the global map, travel and racing, through the scene as the example builds it.
public class MapTests : SceneTest
{
    /// <summary>
    /// Expression-bodied, so each read looks up the first GlobalMap again and follows whichever
    /// scene was built last.
    /// </summary>
    static GameObject Map => Object.FindObjectOfType<GlobalMap>().map;

    [Fact]
    public void TheMapChoosesARoadAndTheCarTravelsToItsDot()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        var route = model.GetWorldProperty().GlobalMap;
        // Each test has its own data folder, so the player starts at the Garage key.
        Assert.Equal("Garage", model.CurWorldMapKey);

        Play("UI.Play", "press Canvas/MapButton");
        Assert.True(Map.activeSelf);
        Assert.False(scene.Get<CarControl>().enabled);
        // GameObject.Find returns null for an inactive object, and Assert.False on a
        // UnityEngine.Object uses its bool conversion, so this checks that the button is hidden.
        Assert.False(GameObject.Find("Canvas/MapButton"));

        Play("GlobalMap.RoadControll Garage-Home", "GlobalMap.OpenRoad");
        // The expected names fit the road name followed by the start and end dots: from Garage,
        // the Garage-Home road reads Garage-Home-Garage-Home, and after the jump to Home it reads
        // Garage-Home-Home-Garage.
        Assert.Equal("Garage-Home-Garage-Home", route.FullRoadName);
        Assert.False(Map.activeSelf);
        // includeInactive is true so the NavArrow is found even when hidden, which lets activeSelf
        // decide the check.
        Assert.True(scene.Get<CarControl>().GetComponentInChildren<NavArrow>(true).gameObject.activeSelf);
        Assert.True(GameObject.Find("Canvas/MapButton"));

        Play("GlobalMap.JumpToDot Home");
        // One jump moves both the world location and the cargo map key to Home.
        Assert.Equal("Home", model.GetWorldLocationData().id);
        Assert.Equal("Home", model.CurCargoMapKey);
        Play("GlobalMap.Openmap true", "GlobalMap.OpenRoad");
        Assert.Equal("Garage-Home-Home-Garage", route.FullRoadName);
        Assert.DoesNotContain("Exception", Log);
        // Quitting saves into this test's data folder, so the second Build must read back Home and
        // the reversed road.
        EngineLoop.ApplicationQuit();

        model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Assert.Equal("Home", model.CurWorldMapKey);
        Assert.Equal("Garage-Home-Home-Garage", model.GetWorldProperty().GlobalMap.FullRoadName);
    }

    [Fact]
    public void TheMapOpensTravelsAndClosesInTheGarage()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        // The road is built from inside the garage, and opening it must still close the map and
        // move the key to NewFactory1.
        Play("UI.Play", "UI.EnterGarage", "press Canvas/MapButton", "GlobalMap.BuildRoad Garage-NewFactory1", "GlobalMap.OpenRoad");
        Assert.False(Map.activeSelf);
        Assert.Equal("NewFactory1", model.CurWorldMapKey);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void AFactoryRoadEndsInTheFactoryAndTheGarageRoadInTheGarage()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        Play("UI.Play", "GlobalMap.BuildRoad Garage-NewFactory1", "GlobalMap.OpenRoad");
        Assert.Equal("NewFactory1", model.CurWorldMapKey);

        // Navigation toward Garage and a one-second wait come before the jump, and arriving at the
        // Garage dot is expected to print garage_enter.
        Play("GlobalMap.Navigation Garage false", "wait 1", "GlobalMap.JumpToDot Garage");
        Assert.Equal("Garage", model.CurWorldMapKey);
        Assert.Contains("garage_enter", Log);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void GlobalMessagesReachTheMap()
    {
        var scene = TruckersScene.Build();
        var messages = scene.Container.Resolve<IGlobalMessages>();
        var route = scene.Container.Resolve<IWorldModel>().GetWorldProperty().GlobalMap;
        Play("UI.Play");

        // These four cell presses open the debug console, and its map button is pressed only after
        // a short wait.
        Play("ConsoleActivator.PressCell 0", "ConsoleActivator.PressCell 8", "ConsoleActivator.PressCell 4", "ConsoleActivator.PressCell 2",
            "wait 0.1", "press \"_buttonGroupPrefab(Clone)/map\"");
        Assert.True(Map.activeSelf);
        // Each assertion follows its SendMessage with no wait, so the map is expected to react
        // within the call.
        messages.SendMessage(GlobalMessages.DEBUG_RESPONSE);
        Assert.False(Map.activeSelf);

        messages.SendMessage(GlobalMessages.GOTO, "ADD_ROAD", "Garage-Home");
        Assert.Equal("Garage-Home-Garage-Home", route.FullRoadName);
        messages.SendMessage(GlobalMessages.CHECK_MAP_ROAD);
        // CHECK_MAP_ROAD replaces the road just added, moving the name from Garage-Home to
        // Garage-Crane.
        Assert.Equal("Garage-Crane-Garage-Crane", route.FullRoadName);

        messages.SendMessage(GlobalMessages.MAP);
        messages.SendMessage(GlobalMessages.ROAD_JUMP_TO_DOT, "1", "MAP");
        Assert.False(scene.Get<GlobalMap>().roads.transform.Find("Garage-Home").GetComponent<Animator>().enabled);
        string tracked = null;
        // The ??= keeps only the first global_map_session value. Events with other names assign
        // null, which leaves tracked open for the next event.
        scene.Get<TruckerStats>().OnEventFired += (name, values) => tracked ??= name == "global_map_session" ? (string)values["value"] : null;
        messages.SendMessage(GlobalMessages.TRACK_GLOBAL_MAP, "StartGame");
        Assert.Equal("open", tracked);

        messages.SendMessage(GlobalMessages.GOTO, "GARAGE");
        Assert.True(Map.activeSelf);
        messages.SendMessage(GlobalMessages.GOTO, "OPEN");
        // OPEN, unlike the earlier messages, needs a one-second wait before the map is hidden.
        Play("wait 1");
        Assert.False(Map.activeSelf);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void ArrowsAndDotsShowTheRoadsAndLandmarksOfTheWorldData()
    {
        TruckersScene.Build();
        Play("UI.Play", "GlobalMap.MapControllArrow Roads/Garage-Crane",
            "GlobalMap.MapControllDot Roads/Garage", "GlobalMap.MapControllDot Roads/Crane", "GlobalMap.MapControllDot Roads/NewFactory2");
        // The current state exposes hashes, so the expected state names go through
        // Animator.StringToHash.
        int State(string arrow) => GameObject.Find("Game/Map/Global Map/Roads/" + arrow).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash;
        Assert.Equal(Animator.StringToHash("ArrowDown"), State("Garage-Crane/Crane"));
        Assert.Equal(Animator.StringToHash("ArrowUp"), State("Garage-Home/Home"));
        float Alpha(string dot) => GameObject.Find("Game/Map/Global Map/Roads/" + dot).GetComponent<Image>().color.a;
        Assert.Equal(1, Alpha("Garage"));
        Assert.Equal(0, Alpha("Crane"));
        // The third argument is the decimal precision, so the alpha is matched to two places.
        Assert.Equal(0.5f, Alpha("NewFactory2"), 2);
    }

    [Fact]
    public void PinchingZoomsTheMapUnlessTheZoomIsLocked()
    {
        var scene = TruckersScene.Build();
        var zoom = scene.Get<MapZoom>();
        Play("UI.Play", "GlobalMap.Openmap true", "touch 100 100 -20 0 300 100 0 0", "wait 0.5"); // one finger still, one moving out
        // After half a second, the fingers moving apart have scaled the zoom above 1.2.
        var scale = zoom.transform.localScale.x;
        Assert.True(scale > 1.2f);

        zoom.IsZoomLocked = true;
        // While locked, a further half second must leave the scale exactly as read before.
        Play("wait 0.5");
        Assert.Equal(scale, zoom.transform.localScale.x);
        zoom.IsZoomLocked = false;
        // Both fingers move toward each other, and after a second and an empty touch line the
        // scale must be exactly 1.
        Play("touch 100 100 100 0 300 100 -100 0", "wait 1", "touch");
        Assert.Equal(1f, zoom.transform.localScale.x);
    }

    [Fact]
    public void ARaceOnTheDaysRoadPaysItsDistanceAndKeepsTheTopScores()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        // The race starts before the Jeep is placed at 150, so that distance is the run. During
        // the race the map button refuses presses and the ticket label reads 0.
        Play("UI.Play", "RacingPanelControl.GetTime", "press Canvas/RacingPanel/startRacing", "place Jeep 150 0");
        Assert.True(scene.Get<RacingControl>().Racing);
        Assert.Contains("MapButton is not interactable", Play("press Canvas/MapButton"));
        Assert.Equal("0", Label("Canvas/RacingPanel/ticket").text);

        Play("RacingPanelControl.StartStopButton");
        // A 150-metre run pays 75 coins, half a coin a metre, and becomes both the record and the
        // first top score.
        Assert.Equal(75, model.Coins);
        Assert.Equal("150", Label("Canvas/RacingPanel/record").text);
        Assert.Equal("1. 150", Label("Canvas/RacingPanel/top1").text);
        Assert.Contains("startRacing is not interactable", Play("press Canvas/RacingPanel/startRacing"));

        // Restarting at 150 and stopping at 190 makes a 40-metre run: 40 × 0.5 = 20 coins, so 75
        // becomes 95. The 40 becomes the second top score.
        Play("RacingPanelControl.StartStopButton", "place Jeep 190 0", "RacingPanelControl.StartStopButton");
        Assert.Equal(95, model.Coins);
        Play("press Canvas/MapButton", "RacingPanelControl.GetTopScores 2");
        Assert.True(Map.activeSelf);
        Assert.Equal("2. 40", Label("Canvas/RacingPanel/top2").text);
        // Race pay is counted as earned money, which matches the 95 coins.
        Assert.Equal(95, scene.Get<TruckerStats>().GetData(TruckerStats.MoneyEarned));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void TheRacingAdsStartARaceAndLeaveIt()
    {
        var scene = TruckersScene.Build();
        var racing = scene.Get<RacingControl>();
        Play("UI.Play", "ADS.ShowAd RacingButton", "wait 1");
        Assert.True(racing.Racing);
        // A Jeep placed at -30 gives no pay and a record of 0, and the end panel opens.
        Play("place Jeep -30 0", "RacingPanelControl.StartStopButton");
        Assert.Equal(0, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Equal("0", Label("Canvas/RacingPanel/record").text);
        Assert.True(racing.racingEndPanel.activeSelf);

        Play("ADS.ShowAd RacingEndButton", "wait 1");
        // The RacingEndButton ad hides the end panel and is expected to log LoadScene.
        Assert.False(racing.racingEndPanel.activeSelf);
        Assert.Contains("LoadScene", Log);
    }

    [Fact]
    public void TheDaysTicketIsSpentOnceAndTheTopScoresKeepTheBest()
    {
        var scene = TruckersScene.Build();
        var racing = scene.Get<RacingControl>();
        Play("UI.Play", "RacingPanelControl.StartCurDayRoad true", "RacingPanelControl.StartStopButton", "RacingPanelControl.StartCurDayRoad true");
        // The second StartCurDayRoad starts nothing, because the day's ticket was spent by the
        // first.
        Assert.False(racing.Racing);
        for (int meters = 1; meters <= RacingControl.TOP_SCORES_KEPT + 2; meters++)
        {
            // The Jeep is set to 0 before each start, so run i covers i × 10 metres.
            Play("place Jeep 0 0", "RacingPanelControl.StartStopButton", $"place Jeep {meters * 10} 0");
            // RacingEnd(2) is expected here to pay one coin a metre: 10 + 20 + … + 120 = 780.
            racing.RacingEnd(2);
        }
        // Twelve runs with a record of 120 leave TOP_SCORES_KEPT scores. The lowest kept score is
        // 30, so the 10 and 20 runs drop out.
        Assert.Equal(RacingControl.TOP_SCORES_KEPT, racing.TopScores.Count);
        Assert.Equal(120, racing.Record);
        Assert.Equal(30, racing.TopScores.Last());
        Assert.Equal(Enumerable.Range(1, 12).Sum() * 10, scene.Container.Resolve<IWorldModel>().Coins);
    }
}
