/*
 * Renders a bookmark search box and, on submit, redirects the browser to the site's bookmark
 * search results page with the typed keyword carried in the query string. OnInit chooses the skin,
 * using a fixed bookmark template unless SkinName is given. OnLoad forces the child controls to
 * exist, and AttachChildControls then keeps the keyword box and wires the button. The click
 * handler turns the keyword into a full-text query and redirects.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SpaceBuilder.Components;
using SpaceBuilder.Controls;
using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Utils;
using SpaceBuilder.Bookmarks.Components;

namespace SpaceBuilder.Bookmarks.Controls
{
    /// <summary>
    /// 网摘搜索框
    /// </summary>
    public class ChannelBookmarkSearchBlock : TemplatedWebControl
    {
        TextBox postKeyword;
        Button searchButton;

        protected override void OnInit(EventArgs e)
        {
            // The skin path is assigned before base.OnInit runs, and a non-null SkinName replaces
            // the default template path.
            if (SkinName == null)
                this.ExternalSkinFileName = "Bookmarks/Skin-ChannelBookmarkSearchBlock.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);


        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Child controls are created during Load, so the fields set in AttachChildControls
            // exist before the button's postback click is handled.
            this.EnsureChildControls();

        }

        protected override void AttachChildControls()
        {
            postKeyword = this.FindControl("PostKeyword") as TextBox;

            searchButton = this.FindControl("SearchButton") as Button;
            searchButton.Click += new EventHandler(SearchButton_Click);
        }

        protected void SearchButton_Click(object sender, EventArgs e)
        {
            BookmarkFullTextQuery query = new BookmarkFullTextQuery();
            query.Keyword = postKeyword.Text;

            // The query object turns the keyword into query-string text, which is appended after
            // "?" to the results page URL and then made into a full path for the search site.
            string target = Globals.FullPathForSearchSite(ChannelUrls.Instance().BookmarkSearchResults() + "?" + query.ConvertToQueryString());
            // Passing true ends the current response, so nothing else on this page runs after the
            // redirect.
            this.Context.Response.Redirect(target, true);
        }
    }
}
