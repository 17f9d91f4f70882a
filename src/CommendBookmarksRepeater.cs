/*
 * Specializes the shared recommended-items repeater to bookmarks. Before the repeater binds, the
 * shared query is narrowed to the bookmark commend type. For each bound data row, the referenced
 * bookmark is loaded by the recommended item's ID and the row's owner and title links are filled.
 * A row whose recommended item or bookmark cannot be loaded keeps its template unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SpaceBuilder.Bookmarks.Controls;
using SpaceBuilder.Components;
using SpaceBuilder.Controls.BaseClasses;
using MiroVel.Utils;

using SpaceBuilder.Bookmarks.Components;

namespace SpaceBuilder.Bookmarks.Controls
{
	/// <summary>
    /// CommendBookmarksRepeater 呈现一组推荐的网摘。
	/// </summary>
	public class CommendBookmarksRepeater : CommendItemRepeater
	{
		protected override void QuerySetInBind(CommendedItemQuery query)
		{
			// Only the commend type is set here, and any other filtering the base repeater applies
			// is left unchanged.
			query.CommendType = CommendType.Bookmark;
		}

        protected override void CommendItemRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator rows carry no data item, so only item and alternating
			// rows are filled.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				CommendedItem item = (CommendedItem)e.Item.DataItem;

				if (item != null)
				{
                    // The recommended item's ItemID is used as the bookmark ID for the lookup.
                    Bookmark bookmark = Components.Bookmarks.GetBookmark(item.ItemID, false);
                    if (bookmark != null)
                    {
                        HyperLink owner = e.Item.FindControl("BookmarkOwner") as HyperLink;
                        if (owner != null)
                        {
                            owner.Text = HttpUtility.HtmlEncode(bookmark.Author);
                            owner.NavigateUrl = UserUrls.Instance().UserChannelHome(bookmark.UserID, UserDomainMenuType.Bookmarks);
                        }

                        HyperLink name = e.Item.FindControl("BookmarkName") as HyperLink;
                        if (name != null)
                        {
                            // The visible title is shortened with a limit of 20 before HTML
                            // encoding, and the tooltip keeps the full title so the whole text is
                            // still shown on hover.
                            name.Text = HttpUtility.HtmlEncode(StringUtils.Trim(bookmark.Title, 20));
                            name.ToolTip = bookmark.Title;
                            name.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID);
                        }
                    }
				}
			}
		}
	}
}
