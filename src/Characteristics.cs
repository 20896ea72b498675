using System;
using System.Collections.Generic;

public enum CharacteristicType
{
    Money,
}

/// <summary>
/// Running totals of the player's characteristics (e.g. all money that passed through the balance, signed).
/// </summary>
[Serializable]
public class Characteristics
{
    public List<CharacteristicType> types = new List<CharacteristicType>();
    public List<float> values = new List<float>();

    public void AddToCharacteristic(CharacteristicType type, float amount)
    {
        int i = types.IndexOf(type);
        if (i < 0)
        {
            types.Add(type);
            values.Add(amount);
        }
        else
        {
            values[i] += amount;
        }
    }
}
