using System;
using SpaceBuilder.Components;
using SpaceBuilder.Posts.Permissions;

namespace SpaceBuilder.Bookmarks.Controls
{
    /// <summary>A bookmark control that only the owner of the space or a bookmark administrator may use.</summary>
    public abstract class BookmarkAdminControl : BookmarkThemedControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (!IsUserDomainOwner && !CurrentUser.IsBookmarkAdministrator)
                PermissionBase.RedirectOrExcpetion(SBExceptionType.ResourceAccessDenine);
            base.OnInit(e);
        }
    }
}
