/*
 * Prices one named map dot by where its name sits in the Global Map's factory list; with no Global
 * Map the cost is 0.
 */
using System.Linq;
using UnityEngine;

internal class Dot
{
    public string name;
    public float endDis;
    public float startDis;
    public string fullRoad;
    public float GetCost()
    {
        var globalMap = GameObject.Find("Global Map")?.GetComponent<GlobalMap>();
        if (globalMap == null) return 0;

        var index = globalMap.factoryObj.ToList().FindIndex(factory =>
            globalMap.map.transform.GetChild(0).GetChild(0).Find(factory.name).name == name);

        // Cost is 0.55 per list position, so index 2 gives 1.1; a name not found (index -1) costs
        // 0.
        return index < 0 ? 0 : (float) (index * 0.55);
    }
}
