using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SpaceBuilder.Components;

namespace SpaceBuilder.Controls.Utils
{
    /// <summary>Links to the pages of a list through the query string (PageIndex, counted from 0).</summary>
    public class Pager : WebControl
    {
        public virtual int PageIndex
        {
            get { return SBContext.Current.GetIntFromQueryString("PageIndex", 0); }
        }

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int TotalRecords
        {
            get { return ViewState["TotalRecords"] == null ? 0 : (int)ViewState["TotalRecords"]; }
            set { ViewState["TotalRecords"] = value; }
        }

        /// <summary>The address of the page with that index.</summary>
        protected virtual string PageUrl(int pageIndex)
        {
            System.Collections.Specialized.NameValueCollection query = HttpUtility.ParseQueryString(Context.Request.Url.Query);
            query["PageIndex"] = pageIndex.ToString();
            return Context.Request.Path + "?" + query;
        }

        /// <summary>Nothing when there is one page; else the page numbers, the current one not a link.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            int pageCount = (TotalRecords + PageSize - 1) / PageSize;
            if (pageCount < 2)
                return;

            writer.Write("<div class=\"pager\">");
            for (int i = 0; i < pageCount; i++)
            {
                if (i == PageIndex)
                    writer.Write("<span class=\"current\">{0}</span> ", i + 1);
                else
                    writer.Write("<a href=\"{0}\">{1}</a> ", HttpUtility.HtmlAttributeEncode(PageUrl(i)), i + 1);
            }
            writer.Write("</div>");
        }
    }
}
