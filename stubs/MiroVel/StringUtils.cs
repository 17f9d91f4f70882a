// Stand-in for the maker's utility library (MiroVel.Utils.StringUtils), which can't be had:
// only the members that the controls call.
namespace MiroVel.Utils
{
    public static class StringUtils
    {
        /// <summary>Cuts text to length characters, ending it with "..." when it was longer.</summary>
        public static string Trim(string text, int length)
        {
            return Trim(text, length, "...");
        }

        public static string Trim(string text, int length, string suffix)
        {
            if (text == null)
                return string.Empty;
            return text.Length <= length ? text : text.Substring(0, length) + suffix;
        }
    }
}
