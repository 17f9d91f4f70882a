/*
 * Turns the pager's links into postbacks: each link posts its page index, which is stored in view
 * state before PageIndexChanged is raised.
 */
using System.Web.UI;

namespace SpaceBuilder.Controls.Utils
{
    /// <summary>A pager whose links post the page back; PageIndex is kept across postbacks.</summary>
    public class PostBackPager : Pager, IPostBackEventHandler
    {
        public event PagerEventHandler PageIndexChanged;

        public override int PageIndex
        {
            // Page 0 until a pager link has posted back.
            get { return ViewState["PageIndex"] == null ? 0 : (int)ViewState["PageIndex"]; }
        }

        protected override string PageUrl(int pageIndex)
        {
            return Page.ClientScript.GetPostBackClientHyperlink(this, pageIndex.ToString(), true);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            // The index is stored before the event is raised, so handlers already read the new
            // PageIndex.
            ViewState["PageIndex"] = int.Parse(eventArgument);
            if (PageIndexChanged != null)
                PageIndexChanged(this, new PagerEventArgs());
        }
    }
}
