/*
 * Shows a bookmark menu with three hyperlinks, but only to a bookmark administrator or the owner
 * of the current user domain. Everyone else gets a hidden control. The skin is chosen in OnInit.
 * The links are found in AttachChildControls and given their URLs in OnLoad after
 * EnsureChildControls.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MiroVel.Framework.Collections; 


using SpaceBuilder.Components;
using SpaceBuilder.Controls;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Controls.Controls.WebControls;

using SpaceBuilder.Clubs;
using SpaceBuilder.Clubs.Controls;

namespace SpaceBuilder.Bookmarks.Controls
{
    public class BookmarkMenu : UserDomainThemedControl
    {
        private HyperLink createBookmark;
        private HyperLink manageBookmarks;
        private HyperLink manageBookmarkTags;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                SkinName = @"Bookmarks/Skin-BookmarkMenu.ascx";

            // View state is turned off because OnLoad works out the visibility and the URLs again
            // on every request.
            EnableViewState = false;

            base.OnInit(e); 
        }

        protected override void AttachChildControls()
        {
            this.createBookmark = this.FindControl("CreateBookmark") as HyperLink;
            this.manageBookmarks = this.FindControl("ManageBookmarks") as HyperLink;
            this.manageBookmarkTags = this.FindControl("ManageBookmarkTags") as HyperLink;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            EnsureChildControls();

            // Both checks are made on each load. When neither is true the links are never set, and
            // the whole control is hidden.
            if (CurrentUser.IsBookmarkAdministrator || IsUserDomainOwner)
                InitOwnerMainMenu();
            else
                this.Visible = false;
        }


        #region("User activites")

        private void InitOwnerMainMenu()
        {
           this.createBookmark.NavigateUrl = BookmarkUrls.Instance().CreateUserBookmark(CurrentUserDomainName);
            this.manageBookmarks.NavigateUrl = BookmarkUrls.Instance().ManageUserBookmarks(CurrentUserDomainName);

            // Tag management comes from the global URLs rather than BookmarkUrls, with the scope
            // set to user tags of the bookmark type.
            this.manageBookmarkTags.NavigateUrl = GlobalUrls.Instance().ManageUserTags(CurrentUserDomainName, UserType.User, TagType.Bookmark); 
        }

        #endregion
    }
}
