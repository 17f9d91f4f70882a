/*
 * Fills a skinned list of bookmark category hyperlinks with their listing URLs. OnInit picks the
 * skin file and captures the current context. OnLoad first runs EnsureChildControls, which calls
 * AttachChildControls to look up each hyperlink by ID. Only then does Bind give each link the URL
 * that ChannelUrls builds from a category number.
 */
using System;
using System.Web.UI.WebControls;
using MiroVel.Framework.Collections; 


using SpaceBuilder.Bookmarks.Components;
using SpaceBuilder.Components;
using SpaceBuilder.Controls;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Controls.Controls.WebControls; 

namespace SpaceBuilder.Bookmarks.Controls
{
    public class BookmarkCategoryList : TemplatedWebControl
    {
        private SBContext wlContext;

        private HyperLink category0;
        private HyperLink category11;
        private HyperLink category21;
        private HyperLink category22;
        private HyperLink category23;
        private HyperLink category24;
        private HyperLink category25;
        private HyperLink category51;
        private HyperLink category61;
        private HyperLink category71;

        /// <summary>
        /// When no SkinName is given, the built-in skin path is used as the external skin file. The
        /// choice is made before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if( SkinName == null )
                ExternalSkinFileName = "Bookmarks/Skin-BookmarkCategoryList.ascx";
            else
                ExternalSkinFileName = SkinName;

            this.wlContext = SBContext.Current;

            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // EnsureChildControls must come before Bind, because the hyperlink fields stay null
            // until AttachChildControls has filled them.
            this.EnsureChildControls();
            this.Bind();

        }

        /// <summary>
        /// Each lookup uses "as", so a control that is missing from the skin, or is not a
        /// HyperLink, leaves its field null.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.category0 = this.FindControl("Category0") as HyperLink;
            this.category11 = this.FindControl("Category11") as HyperLink;
            this.category21 = this.FindControl("Category21") as HyperLink;
            this.category22 = this.FindControl("Category22") as HyperLink;
            this.category23 = this.FindControl("Category23") as HyperLink;
            this.category24 = this.FindControl("Category24") as HyperLink;
            this.category25 = this.FindControl("Category25") as HyperLink;
            this.category51 = this.FindControl("Category51") as HyperLink;
            this.category61 = this.FindControl("Category61") as HyperLink;
            this.category71 = this.FindControl("Category71") as HyperLink;
        }


        /// <summary>
        /// Bind sets NavigateUrl on every field without a null check, so the skin must supply all
        /// ten hyperlink IDs. Each field name's digits match the category it links to.
        /// </summary>
        private void Bind()
        {
            // This link passes the literal number 0 rather than a BookmarkCategory member. The
            // other nine links cast an enum member to int.
            this.category0.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(0);
            this.category11.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Site);
            this.category21.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Article);
            this.category22.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Picture);
            this.category23.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Video);
            this.category24.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Music);
            this.category25.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Flash);
            this.category51.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Game);
            this.category61.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Book);
            this.category71.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)BookmarkCategory.Product);

        }
    }
}
