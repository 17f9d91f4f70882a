// Stand-in for the maker's utility library (MiroVel.Utils.HtmlUtils), which can't be had:
// only the members that the controls call.
using System.Text.RegularExpressions;
using System.Web;

namespace MiroVel.Utils
{
    public static class HtmlUtils
    {
        /// <summary>The text of html without its tags; decode also turns entities back into characters.</summary>
        public static string StripAllTags(string html, bool decode)
        {
            string text = Regex.Replace(html ?? string.Empty, "<[^>]*>", string.Empty);
            return decode ? HttpUtility.HtmlDecode(text) : text;
        }
    }
}
