// Stand-in for the StansAssets Foundation package (patterns and extension methods).
using System;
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
    // Plain-class singleton created on first access.
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        static T s_Instance;
        public static T Instance => s_Instance ??= new T();
        public static bool HasInstance => s_Instance != null;
    }
}
