/*
 * Lists the current domain user's bookmarks, private and public, for management, with tags, paging
 * and batch deletion. OnLoad ensures the child controls and binds only on the first request. After
 * that, a page change or a batch delete triggers the rebind. Bind builds the query from the
 * pager's current index and copies the result totals back into the pager. Row binding stores each
 * user-bookmark ID in its row checkbox, and GetSelectedIDs reads those IDs back on postback to
 * choose what to delete.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using SpaceBuilder.Components;
using SpaceBuilder.Bookmarks.Components;
using SpaceBuilder.Controls.Utils;
using MiroVel.Data.Utils;
using MiroVel.Utils;

namespace SpaceBuilder.Bookmarks.Controls
{
    public class ManageUserBookmarks : BookmarkAdminControl
    {
        SBContext wlContext;

        Literal pageTitle;
        HyperLink createButton;
        HyperLink manageTagsButton;
        LinkButton batchDeleteButton;
        Repeater repeaterList;
        PostBackPager pager;

        protected override void OnInit(EventArgs e)
        {
            wlContext = SBContext.Current;

            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.EnsureChildControls();

            // On postback the repeater rebuilds its rows from view state, so the checkbox states
            // survive for the batch delete; binding here again would recreate the rows and lose
            // the checked boxes.
            if (!this.Page.IsPostBack)
                this.Bind();
        }

        /// <summary>
        /// PageTitle, BatchDeleteButton and Pager are used at once without a null check, so the
        /// skin must supply them; only RepeaterList is checked.
        /// </summary>
        protected override void AttachChildControls()
        {
            pageTitle = this.FindControl("PageTitle") as Literal;
            pageTitle.Text = "管理网摘";
            // The same title is written both to the in-page literal and to the page's title.
            SetPageTitle("管理网摘");

            createButton = this.FindControl("CreateButton") as HyperLink;
            manageTagsButton = this.FindControl("ManageTagsButton") as HyperLink;

            batchDeleteButton = this.FindControl("BatchDeleteButton") as LinkButton;
            batchDeleteButton.Click += new EventHandler(BatchDeleteButton_Click);

            repeaterList = (Repeater)this.FindControl("RepeaterList");

            pager = this.FindControl("Pager") as PostBackPager;
            // A page change rebinds, and Bind reads the pager's new PageIndex.
            pager.PageIndexChanged += new PagerEventHandler(pager_PageIndexChanged);

            if (repeaterList != null)
            {
                repeaterList.ItemDataBound += new RepeaterItemEventHandler(RepeaterList_ItemDataBound);
            }
        }

        private void pager_PageIndexChanged(object sender, PagerEventArgs e)
        {
            this.Bind();
        }

        private void Bind()
        {
            createButton.NavigateUrl = BookmarkUrls.Instance().CreateUserBookmark(CurrentUserDomainName);
            manageTagsButton.NavigateUrl = GlobalUrls.Instance().ManageUserTags(CurrentDomainUser.UserName, CurrentDomainUser.UserType, SpaceBuilder.Components.TagType.Normal);

            UserBookmarkQuery query = new UserBookmarkQuery();
            query.UserID = CurrentDomainUser.UserID;
            // All privacy types are requested, so private entries appear too, and the row icon
            // tells them apart.
            query.PrivateType = PrivateType.All;
            query.SortBy = SortUserBookmarksBy.TagWords;
            query.SortOrder = SortOrder.Descending;
            query.IncludeTags = true;


            // PageSize is left at the query's default, which is copied into the pager below so the
            // pager's page count matches the query's page size.
            query.PageIndex = pager.PageIndex;

            PagingDataSet<UserBookmark> userBookmarkPaged = Components.Bookmarks.GetUserBookmarks(query);

            if (userBookmarkPaged != null)
            {
                if (pager != null)
                {
                    pager.TotalRecords = userBookmarkPaged.TotalRecords;
                    pager.PageSize = query.PageSize;
                }
            }

            //绑定
            repeaterList.DataSource = userBookmarkPaged.Records;
            repeaterList.DataBind();
        }

        private void RepeaterList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are filled; header, footer and separator rows have no bookmark.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                UserBookmark userBookmark = e.Item.DataItem as UserBookmark;

                if (userBookmark != null)
                {
                    CheckBox selector = e.Item.FindControl("Selector") as CheckBox;
                    if (selector != null)
                        selector.Attributes["value"] = userBookmark.UserBookmarkID.ToString();

                    HyperLink title = (HyperLink)e.Item.FindControl("Title");
                    title.Text = HttpUtility.HtmlEncode(userBookmark.Title);
                    title.ToolTip = userBookmark.Title;
                    // The title opens the bookmark's show page in the BookmarkUsers mode, in a new
                    // window.
                    title.NavigateUrl = ChannelUrls.Instance().ShowBookmark(userBookmark.BookmarkID, (int)BookmarkShowMode.BookmarkUsers);
                    title.Attributes["target"] = "_blank";

                    Literal rate = e.Item.FindControl("Rate") as Literal;
                    // The numeric rate is looked up in the bookmark-rate word list, and the text
                    // is empty when no word matches.
                    rate.Text = ValueHelper.SafeWordValue(Wordbook.Instance().BookmarkRate, userBookmark.Rate, string.Empty);

                    HyperLink category = e.Item.FindControl("Category") as HyperLink;
                    if (category != null)
                    {
                        category.Text = ValueHelper.SafeWordValue(Wordbook.Instance().BookmarkCategory, (int)userBookmark.Category, string.Empty);
                        category.NavigateUrl = BookmarkUrls.Instance().ListBookmarksByCategory(CurrentUserDomainName, (int)userBookmark.Category);
                    }

                    Literal tags = e.Item.FindControl("Tags") as Literal;
                    if (tags != null && userBookmark.Tags != null && userBookmark.Tags.Count > 0)
                    {
                        foreach (UserTag userTag in userBookmark.Tags)
                        {
                            // Each tag is appended to any text the literal already holds. The href
                            // is attribute-encoded and the tag name HTML-encoded. The tooltip
                            // shows the tag's user count and site-wide item count, and the visible
                            // text shows the tag name with ItemCount in brackets.
                            tags.Text += string.Format("<a href='{0}' title='此标签有{1}人定义，共有{2}个网摘'>{3}({4})</a>&nbsp;&nbsp;", HttpUtility.HtmlAttributeEncode(GlobalUrls.Instance().ShowBookmarksByTag(CurrentUserDomainName, userTag.TagName)), userTag.UserCount, userTag.ItemCountOfSite, HttpUtility.HtmlEncode(userTag.TagName), userTag.ItemCount);
                        }
                    }

                    Image isPrivate = e.Item.FindControl("IsPrivate") as Image;
                    if (isPrivate != null)
                    {
                        // A private bookmark shows the false icon, and a public one shows the true
                        // icon, each with its own tooltip.
                        if (userBookmark.IsPrivate)
                        {
                            isPrivate.ToolTip = "私有";
                            isPrivate.ImageUrl = "~/Utility/Icons/icon_false.gif";
                        }
                        else
                        {
                            isPrivate.ImageUrl = "~/Utility/Icons/icon_true.gif";
                            isPrivate.ToolTip = "公开";
                        }
                    }

                    Literal createDate = (Literal)e.Item.FindControl("CreateDate");
                    if (createDate != null)
                        createDate.Text = Utils.Formatter.FormatDate(userBookmark.CreateDate);

                    HyperLink editButton = e.Item.FindControl("Edit") as HyperLink;
                    if (editButton != null)
                    {
                        editButton.ToolTip = "编辑此网摘";
                        editButton.NavigateUrl = BookmarkUrls.Instance().UpdateUserBookmark(CurrentUserDomainName, userBookmark.UserBookmarkID);
                    }
                }

            }
        }

        protected void BatchDeleteButton_Click(object sender, EventArgs e)
        {
            // With no box checked, the array is empty, so nothing is deleted and the list is not
            // rebound.
            int[] selectedIDs = GetSelectedIDs();

            if (selectedIDs.Length > 0)
            {
                // All selected IDs are deleted in one call, scoped to the current domain user's
                // ID.
                Components.Bookmarks.DeleteUserBookmark(CurrentDomainUser.UserID, selectedIDs);

                // Rebinding after the delete refreshes both the rows and the pager totals.
                this.Bind();
            }
        }

        protected int[] GetSelectedIDs()
        {
            ArrayList selectedIDList = new ArrayList();

            // On postback, Items holds the rows restored from view state, each with the checked
            // state the user submitted.
            foreach (RepeaterItem currentItem in repeaterList.Items)
            {
                CheckBox Selector = currentItem.FindControl("Selector") as CheckBox;

                if (Selector != null && Selector.Checked)
                {
                    selectedIDList.Add(Convert.ToInt32(Selector.Attributes["value"]));
                }
            }

            // The ArrayList holds boxed ints; CopyTo unboxes them into a plain int array of the
            // same length.
            int[] selectedIDs = new int[selectedIDList.Count];
            selectedIDList.CopyTo(selectedIDs);
            return selectedIDs;
        }
    }
}
