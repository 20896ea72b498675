using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a repository of all tipes of car params
/// </summary>
[CreateAssetMenu(fileName = "CarParamsGroup", menuName = "GameData/CarParamsGroup", order = 2)]
public class CarParamsGroup : ScriptableObject
{
    /// <summary>
    /// array of all tipes of car params
    /// </summary>
    [SerializeField]
    private List<CarTechParams> carParamsGroup;

    /// <summary>
    /// As written, this returns null for every carID, including ones present in carParamsGroup, so
    /// callers must handle a null result.
    /// </summary>
    public CarTechParams GetCarParams(string carID)
    {
        // Always null; the list is not searched.
        return null;
    }
}
