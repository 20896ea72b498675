/// <summary>
/// Text helpers for rich-text labels.
/// </summary>
public static class StringUtils
{
    /// <summary>
    /// The base value struck out, then the multiplied value in gold, e.g. "<s>100</s> + 150".
    /// </summary>
    public static string ColorMultiplierString(int baseValue, int multipliedValue)
    {
        return $"<s>{baseValue:#,0}</s> <color=#FFD700>+ {multipliedValue:#,0}</color>";
    }
}
