// Stand-in for the StansAssets Foundation package (patterns and extension methods).
using System.Globalization;

namespace StansAssets.Foundation.Extensions
{
    public static class NumberExtensions
    {
        // Digits grouped by thousands with the given delimiter, e.g. 1234567 -> "1 234 567".
        public static string StringValue(this long value, string delimiter = ",")
        {
            var nf = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            nf.NumberGroupSeparator = delimiter;
            return value.ToString("#,0", nf);
        }
        public static string StringValue(this int value, string delimiter = ",") => StringValue((long)value, delimiter);
    }
}

namespace StansAssets.Foundation.Patterns
{
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
    }
}
