using System.Web;
using System.Web.UI;

namespace SpaceBuilder.Controls
{
    public static class Header
    {
        /// <summary>Sets the title (plain text, HTML-encoded here) of the page that handles the request.</summary>
        public static void AddTitle(string title, HttpContext context)
        {
            ((Page)context.Handler).Title = HttpUtility.HtmlEncode(title);
        }
    }
}
