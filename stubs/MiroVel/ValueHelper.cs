// Stand-in for the maker's utility library (MiroVel.Utils.ValueHelper), which can't be had:
// only the members that the controls call.
using System.Collections.Generic;

namespace MiroVel.Utils
{
    public static class ValueHelper
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>The word stored under key, or defaultValue when there is none.</summary>
        public static string SafeWordValue(IDictionary<int, string> words, int key, string defaultValue)
        {
            string word;
            return words != null && words.TryGetValue(key, out word) ? word : defaultValue;
        }
    }
}
