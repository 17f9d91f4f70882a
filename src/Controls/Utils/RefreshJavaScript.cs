using System.Web.UI;

namespace SpaceBuilder.Controls.Utils
{
    public static class RefreshJavaScript
    {
        /// <summary>Registers refresh(), which a pop-up opened from the page calls (window.opener.refresh()) to reload it.</summary>
        public static void RegisterRefresh(Page page)
        {
            page.ClientScript.RegisterClientScriptBlock(typeof(RefreshJavaScript), "refresh", "function refresh() { window.location.reload(); }", true);
        }
    }
}
