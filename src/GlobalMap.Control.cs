using System.Linq;
using UnityEngine;

public partial class GlobalMap
{
    /// <summary>
    /// A full road name has four parts: the road's two dots, then the dot it is driven from and the dot driven
    /// to. Without toDot the road is driven away from the player's location.
    /// </summary>
    private string FullRoad(string road, string toDot = null)
    {
        var dots = road.Split('-');
        var start = dots[0];
        var end = dots.Length > 1 ? dots[1] : dots[0];
        toDot ??= _worldModel.CurWorldMapKey == end ? start : end;
        var from = toDot == start ? end : start;
        return $"{start}-{end}-{from}-{toDot}";
    }

    /// <summary>
    /// "A-B" gives "B-A".
    /// </summary>
    public string ReverseNameRoad(string roadName) => string.Join("-", roadName.Split('-').Reverse());

    /// <summary>
    /// Cleans a dot name (or a ','-joined list of them): spaces and "(Clone)" go; when controll is set, a name
    /// the world model knows as a dot takes the model's spelling.
    /// </summary>
    public string ControllName(string dotName, bool controll = true)
    {
        var names = (dotName ?? string.Empty).Split(',').Select(n => n.Replace("(Clone)", string.Empty).Trim());
        if (controll)
        {
            var known = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames.Keys;
            names = names.Select(n => known.FirstOrDefault(k => string.Equals(k, n, System.StringComparison.OrdinalIgnoreCase)) ?? n);
        }
        return string.Join(",", names);
    }

    /// <summary>
    /// Flies the map camera from where it is to the camera holder.
    /// </summary>
    private void CameraTweenMoving()
    {
        var mapControll = GetComponent<MapControll>();
        if (mapControll == null || mapControll.holder == null || Camera.main == null)
            return;
        mapControll.HolderTween.SetValue(mapControll.holder.transform.position + new Vector3(0f, 0f, -53f), Camera.main.transform.position);
        mapControll.HolderTween.From();
    }

    /// <summary>
    /// The player's car takes input only while the map is closed.
    /// </summary>
    private void SwitchOnPlayerController()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        var carControl = player != null ? player.GetComponentInChildren<CarControl>(true) : null;
        if (carControl != null)
            carControl.enabled = !map.activeSelf;
    }
}
