using UnityEngine;
using Xunit;

// J19-J20: the global map, travel and racing, through the scene as the example builds it.
public class MapTests : SceneTest
{
    [Fact]
    public void TravelMovesTheOneLocationThatTheWorldModelKeeps()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        Assert.Equal("Garage", model.CurWorldMapKey);
        Assert.Equal(5, model.WorldMaps.Count);

        Play("UI.Play", "GlobalMap.JumpToDot Crane");
        Assert.Equal("Crane", model.GetWorldLocationData().id);
        Assert.Equal("Crane", model.CurCargoMapKey);
        Assert.Contains("[stats] travel_end", Log);
        EngineLoop.ApplicationQuit();

        model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Assert.Equal("Crane", model.CurWorldMapKey);
        Assert.Contains("Garage-Crane", model.GetWorldProperty().GlobalMap.fullRoadNames["Garage"]);
    }
}
