/*
 * Lists one user's bookmarks page by page inside a themed skin. OnLoad makes sure the skin's
 * controls are attached and lets the query string override Category and BookmarkTagName. It then
 * calls Bind, which sets the title and loads the viewer's recent votes. Bind then queries the
 * domain user's bookmarks, filtered by category, tag and privacy, and binds them to the repeater
 * with pager totals. ItemDataBound fills each row with links, counts and vote, copy, edit, delete
 * and commend controls according to who is viewing. ItemCommand carries out Vote and Delete and
 * then calls Bind again to refresh the list.
 */
#region Using Libraries

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MiroVel.Utils;
using MiroVel.Web.UI;
using SpaceBuilder.Configuration;
using SpaceBuilder.Bookmarks.Components;
using SpaceBuilder.Components;
using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Utils;
using MiroVel.Data;
using MiroVel.Data.Utils;
#endregion

namespace SpaceBuilder.Bookmarks.Controls
{
    public class ListUserBookmarks : BookmarkThemedControl
    {
        /// <summary>        
        /// 上下文 
        /// </summary>
        private SBContext wlContext;

        /// <summary>
        /// A value of -1 or 0 means no category filter; Bind only applies values above 0.
        /// </summary>
        private int _category = -1;
        /// <summary>
        /// 分类
        /// </summary>
        public int Category
        {
            set { _category = value; }
            get { return _category; }
        }

        private string tagName = string.Empty;
        /// <summary>
        /// 书签Tag
        /// </summary>
        public string BookmarkTagName
        {
            set { tagName = value; }
            get { return tagName;   }
        }

        /// <summary>
        /// Used as the page size for the bookmark query and for the pager.
        /// </summary>
        private int displayItemCount = 20;
        /// <summary>
        /// 每页显示的记录数
        /// </summary>
        public int DisplayItemCount
        {
            set { displayItemCount = value; }
            get { return displayItemCount; }
        }

        #region Private Variables
        /// <summary>
        /// The viewer's own votes, loaded by Bind only for signed-in users. ItemDataBound scans
        /// them to mark bookmarks already voted for.
        /// </summary>
        private PagingDataSet<BookmarkVote> userVotes;
        private Literal pageTitle;
        private PostBackPager pager;
        private Repeater bookmarksRepeater;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            wlContext = SBContext.Current;
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Makes sure the skin's controls exist before Bind reads the pager and repeater
            // fields.
            EnsureChildControls();

            // Only a positive Category value in the query string replaces the property; 0 or a
            // missing value keeps the current setting.
            if (wlContext.GetIntFromQueryString("Category", 0) > 0) 
                Category = wlContext.GetIntFromQueryString("Category", 0);

            // A non-empty TagName in the query string replaces BookmarkTagName; an empty one
            // leaves it as it is.
            if (!ValueHelper.IsNullOrEmpty(wlContext.GetStringFromQueryString("TagName", string.Empty)))
                BookmarkTagName = wlContext.GetStringFromQueryString("TagName", string.Empty);

            Bind();
        }

        protected override void AttachChildControls()
        {
            pageTitle = this.FindControl("PageTitle") as Literal;

            // The pager is optional in the skin. Without it, Bind leaves PageIndex unset and skips
            // the pager totals.
            pager = this.FindControl("Pager") as PostBackPager;
            if( pager != null) { pager.PageIndexChanged += new PagerEventHandler(pager_PageIndexChanged); }

            // The repeater has no null check, so the skin must contain a Repeater named
            // BookmarksRepeater.
            bookmarksRepeater = this.FindControl("BookmarksRepeater") as Repeater;
            bookmarksRepeater.ItemDataBound += new RepeaterItemEventHandler(BookmarksRepeater_ItemDataBound);
            bookmarksRepeater.ItemCommand += new RepeaterCommandEventHandler(bookmarksRepeater_ItemCommand);
        }

        /// <summary>
        /// Rebinding picks up the pager's new PageIndex when Bind builds the query.
        /// </summary>
        void pager_PageIndexChanged(object sender, PagerEventArgs e)
        {
            Bind();
        }
        #region Private Methods
        private void Bind()
        {
            // The browser title gets the raw display name, while the on-page literal below gets an
            // HTML-encoded one.
            SetPageTitle(string.Format("{0}的网摘", CurrentDomainUser.DisplayName));

            if (pageTitle != null)
            {
                pageTitle.Text = string.Format("{0}的网摘", HttpUtility.HtmlEncode(CurrentDomainUser.DisplayName));
                // A tag takes precedence over a category in the title suffix. The category name
                // comes from the Wordbook lookup and falls back to an empty string.
                if (!ValueHelper.IsNullOrEmpty(BookmarkTagName))
                    pageTitle.Text += ">>" + HttpUtility.HtmlEncode(BookmarkTagName);
                else if (Category > 0)
                    pageTitle.Text += ">>" + ValueHelper.SafeWordValue(Wordbook.Instance().BookmarkCategory, Category, string.Empty);
            }


            // 获取用户的投票记录
            if (!wlContext.User.IsAnonymous)
            {
                // Up to 500 of the viewer's newest votes are loaded with paging ignored. Only
                // these are checked when a row's voted state is decided.
                BookmarkVoteQuery voteQuery = new BookmarkVoteQuery();
                voteQuery.UserID = wlContext.User.UserID;
                voteQuery.SortBy = SortBookmarkVotesBy.VoteDate;
                voteQuery.SortOrder = SpaceBuilder.Components.SortOrder.Descending;
                voteQuery.PageSize = 500;
                voteQuery.IgnorePaging = true;
                userVotes = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmarkVotes(voteQuery);
            }

            UserBookmarkQuery ubq = new UserBookmarkQuery();
            ubq.UserID = CurrentDomainUser.UserID;
            if (Category > 0) ubq.Category = (BookmarkCategory)Category;
            if (!ValueHelper.IsNullOrEmpty(BookmarkTagName)) ubq.TagName = BookmarkTagName;
            // The domain owner also sees private bookmarks; everyone else sees public ones only.
            if (IsUserDomainOwner)
                ubq.PrivateType = PrivateType.All;
            else
                ubq.PrivateType = PrivateType.Public;

            ubq.IncludeTags = true;
            ubq.SortBy = SortUserBookmarksBy.CreateDate;
            ubq.SortOrder = SpaceBuilder.Components.SortOrder.Descending;
            ubq.PageSize = DisplayItemCount;
            // The page shown follows the pager's PageIndex. The total count and page size go back
            // into the pager so it can render its page links.
            if (pager != null) ubq.PageIndex = pager.PageIndex;

            PagingDataSet<UserBookmark> pds = SpaceBuilder.Bookmarks.Components.Bookmarks.GetUserBookmarks(ubq, false, true);
            if (pds != null)
            {
                if (pager != null)
                {
                    pager.TotalRecords = pds.TotalRecords;
                    pager.PageSize = ubq.PageSize;
                }
            }

            bookmarksRepeater.DataSource = pds.Records;
            bookmarksRepeater.DataBind();
        }

        private void BookmarksRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // A direct cast: each data item must be a UserBookmark.
                UserBookmark userBookmark = (UserBookmark)e.Item.DataItem;
                if (userBookmark != null)
                {
                    HtmlControl VoteUL = e.Item.FindControl("VoteUL") as HtmlControl;
                    // Private bookmarks get no vote area at all. Only public ones show backer
                    // counts and voting.
                    if (userBookmark.IsPrivate)
                    {
                        VoteUL.Visible = false;
                    }
                    else
                    {
                        HyperLink BackerCount = e.Item.FindControl("BackerCount") as HyperLink;
                        if (BackerCount != null)
                        {
                            BackerCount.Visible = true;
                            // The backer count is inserted into fixed markup and links to the
                            // bookmark's backers view.
                            BackerCount.Text = string.Format("<span class='label3'>{0}</span><br/><span class='noteMessage'>人支持</span>", userBookmark.Bookmark.BackerCount);
                            BackerCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(userBookmark.BookmarkID, (int)BookmarkShowMode.Backers);
                        }
                        
                        LinkButton VoteButton = e.Item.FindControl("VoteButton") as LinkButton;
                        Literal IsVoted = e.Item.FindControl("IsVoted") as Literal;
                        IsVoted.Visible = true;
                        HtmlContainerControl IsVotedDiv = e.Item.FindControl("IsVotedDiv") as HtmlContainerControl;
                        // Anonymous viewers see the vote button, but it is disabled and its
                        // tooltip asks them to sign in first.
                        if (wlContext.User.IsAnonymous)
                        {
                            VoteButton.Visible = true;
                            VoteButton.Enabled = false;
                            VoteButton.ToolTip = "只有登录以后才能进行投票";
                        }
                        else
                        {
                            // A linear scan of the viewer's loaded votes. The first vote with the
                            // same BookmarkID shows the already-voted block and ends the loop.
                            foreach (BookmarkVote bookmarkVote in userVotes.Records)
                            {
                                if (bookmarkVote.BookmarkID == userBookmark.BookmarkID)
                                {
                                    IsVotedDiv.Visible = true;
                                    break;
                                }
                            }
                            // The vote button only appears when the scan did not reveal
                            // IsVotedDiv. Its CommandArgument carries the BookmarkID that the Vote
                            // command parses.
                            if (!IsVotedDiv.Visible)
                            {
                                VoteButton.Visible = true;
                                VoteButton.CommandArgument = userBookmark.BookmarkID.ToString();
                            }
                        }
                    }

                    HyperLink Title = e.Item.FindControl("Title") as HyperLink;
                    if (Title != null)
                    {
                        // The title is trimmed with length 40 and HTML-encoded; the full title
                        // goes into the tooltip.
                        Title.Text = HttpUtility.HtmlEncode(StringUtils.Trim(userBookmark.Title, 40));
                        Title.ToolTip = userBookmark.Title;
                        Title.NavigateUrl = ChannelUrls.Instance().ShowBookmark(userBookmark.BookmarkID);
                        Title.Attributes["target"] = "_blank";
                    }

                    // 显示私有图片
                    if (userBookmark.IsPrivate)
                    {
                        Image PrivateTypeImage = e.Item.FindControl("PrivateTypeImage") as Image;
                        if (PrivateTypeImage != null)
                        {
                            PrivateTypeImage.ToolTip = "此网摘已经设置为私有，只有收藏者有权限查看";
                            PrivateTypeImage.Visible = true;
                        }
                    }

                    HyperLink Author = e.Item.FindControl("Author") as HyperLink;
                    if (Author != null)
                    {
                        Author.CssClass = "noteMessage";
                        Author.Text = HttpUtility.HtmlEncode(userBookmark.Author);
                        Author.NavigateUrl = UserUrls.Instance().UserChannelHome(userBookmark.UserID, UserDomainMenuType.BlogHome);
                        Author.Attributes["target"] = "_blank";
                    }

                    Literal CreateDate = e.Item.FindControl("CreateDate") as Literal;
                    if (CreateDate != null)
                        CreateDate.Text = string.Format("<span class='noteMessage'>于 {0} 收藏</span>", SpaceBuilder.Utils.Formatter.FormatFriendlyDate(userBookmark.CreateDate));

                    // Only system administrators looking at someone else's bookmark get the copy
                    // link. It opens the copy page by its full URL in a 625 by 650 pop-up window.
                    if (!wlContext.User.IsAnonymous && wlContext.User.UserType == UserType.SysAdmin && userBookmark.UserID != wlContext.User.UserID)
                    {
                        HyperLink CopyButton = e.Item.FindControl("CopyButton") as HyperLink;
                        if (CopyButton != null)
                        {
                            CopyButton.Visible = true;
                            CopyButton.NavigateUrl = string.Format("javascript:void(ToMyFavorite=window.open('{0}','favorite','location=no,toolbar=no,scrollbars=auto,width=625,height=650,status=no,resizable=yes'));ToMyFavorite.focus();", WebUtils.FullPath(BookmarkUrls.Instance().CopyBookmark(userBookmark.BookmarkID)));
                            CopyButton.Text = "复制到我的网摘";
                        }
                    }

                    Literal Brief = e.Item.FindControl("Brief") as Literal;
                    if (Brief != null)
                        Brief.Text = HttpUtility.HtmlEncode(StringUtils.Trim(userBookmark.Brief, 120));

                    Image Thumbnail = e.Item.FindControl("Thumbnail") as Image;
                    if (Thumbnail != null && !ValueHelper.IsNullOrEmpty(userBookmark.Thumbnail))
                    {
                        Thumbnail.Visible = true;
                        Thumbnail.ImageUrl = userBookmark.Thumbnail;
                        // The thumbnail is shown only when the bookmark has a non-empty thumbnail
                        // path, and is fixed at 100 wide.
                        Thumbnail.Width = new Unit(100);
                    }

                    // This local HyperLink hides the Category property inside this block.
                    HyperLink Category = e.Item.FindControl("Category") as HyperLink;
                    if (Category != null)
                    {
                        Category.Text = ValueHelper.SafeWordValue(Wordbook.Instance().BookmarkCategory, (int)userBookmark.Category, string.Empty);
                        Category.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)userBookmark.Category);
                    }

                    Literal Tags = e.Item.FindControl("Tags") as Literal;
                    if (Tags != null && userBookmark.Tags != null && userBookmark.Tags.Count > 0)
                    {
                        // One link is appended per tag. The URL is attribute-encoded and the name
                        // HTML-encoded. The tooltip shows the tag's user count and site-wide item
                        // count, and that item count is also shown in brackets.
                        foreach (UserTag tag in userBookmark.Tags)
                        {
                            Tags.Text += string.Format("<a href='{0}' title='此标签有{1}人定义，共有{2}个网摘'>{3}<span class='annotation'>({4})</span></a>&nbsp;&nbsp;", HttpUtility.HtmlAttributeEncode(ChannelUrls.Instance().ListBookmarksByTag(tag.TagName)), tag.UserCount, tag.ItemCountOfSite,
                                                    HttpUtility.HtmlEncode(tag.TagName), tag.ItemCountOfSite);
                        }
                    }

                    HyperLink BookmarkUrl = e.Item.FindControl("BookmarkUrl") as HyperLink;
                    if (BookmarkUrl != null)
                    {
                        // The visible URL is trimmed with length 25. The link goes through the
                        // redirect page built from the bookmark ID and URL rather than straight to
                        // the URL.
                        BookmarkUrl.Text = HttpUtility.HtmlEncode(StringUtils.Trim(userBookmark.BookmarkUrl, 25));
                        BookmarkUrl.ToolTip = userBookmark.BookmarkUrl;
                        BookmarkUrl.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect(userBookmark.BookmarkID, userBookmark.BookmarkUrl);
                        BookmarkUrl.Attributes["target"] = "_blank";
                    }

                    HyperLink CommentCount = e.Item.FindControl("CommentCount") as HyperLink;
                    if (CommentCount != null)
                    {
                        // Comment, collector and hit counts come from the shared Bookmark record,
                        // not from the user's own copy.
                        CommentCount.Text = string.Format("评论({0})", userBookmark.Bookmark.CommentCount);
                        CommentCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(userBookmark.BookmarkID, (int)BookmarkShowMode.Comments);
                    }

                    HyperLink UserCount = e.Item.FindControl("UserCount") as HyperLink;
                    if (UserCount != null)
                    {
                        UserCount.Text = string.Format("共有 {0} 人收藏", userBookmark.Bookmark.UserCount);
                        UserCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(userBookmark.BookmarkID, (int)BookmarkShowMode.BookmarkUsers);
                    }

                    Literal HitTimes = e.Item.FindControl("HitTimes") as Literal;
                    if (HitTimes != null) HitTimes.Text = string.Format("累计点击:{0}", userBookmark.Bookmark.HitTimes);

                    Literal WeekHitTimes = e.Item.FindControl("WeekHitTimes") as Literal;
                    if (WeekHitTimes != null) WeekHitTimes.Text = string.Format("本周点击:{0}", userBookmark.Bookmark.WeekHitTimes);

                    Literal DayHitTimes = e.Item.FindControl("DayHitTimes") as Literal;
                    if (DayHitTimes != null) DayHitTimes.Text = string.Format("今日点击:{0}", userBookmark.Bookmark.DayHitTimes);

                    // The domain owner and bookmark or user-domain administrators get edit and
                    // delete controls. Delete asks for confirmation in the browser before posting
                    // back.
                    if (IsUserDomainOwner || wlContext.User.IsBookmarkAdministrator || wlContext.User.IsUserDomainAdministrator)
                    {
                        HyperLink UpdateButton = e.Item.FindControl("UpdateButton") as HyperLink;
                        if (UpdateButton != null)
                        {
                            UpdateButton.Visible = true;
                            UpdateButton.ToolTip = "编辑此网摘";
                            UpdateButton.NavigateUrl = BookmarkUrls.Instance().UpdateUserBookmark(CurrentUserDomainName, userBookmark.UserBookmarkID);
                        }

                        LinkButton DeleteButton = e.Item.FindControl("DeleteButton") as LinkButton;
                        if (DeleteButton != null)
                        {
                            DeleteButton.Text = "删除";
                            // Delete carries the UserBookmarkID, the user's own entry, not the
                            // shared BookmarkID.
                            DeleteButton.CommandArgument = userBookmark.UserBookmarkID.ToString();
                            DeleteButton.CommandName = "Delete";
                            DeleteButton.Visible = true;
                            DeleteButton.Attributes["onclick"] = "if ( !confirm('确认要删除该网摘吗？') ) {return false; } ";
                        }
                    }
                    // Site-wide commending is limited to the two administrator roles and excludes
                    // the owner.
                    if (wlContext.User.IsBookmarkAdministrator || wlContext.User.IsUserDomainAdministrator)
                    {
                        ModalLink CommendButton = e.Item.FindControl("CommendButton") as ModalLink;
                        if (CommendButton != null)
                        {
                            CommendButton.Visible = true;
                            CommendButton.Url = GlobalUrls.Instance().CreateCommendedItem(CommendType.Bookmark, userBookmark.BookmarkID);
                        }
                    }
                    ModalLink CommendToMyClubButton = e.Item.FindControl("CommendToMyClubButton") as ModalLink;
                    if (CommendToMyClubButton != null)
                    {
                        // Commending to a club needs a signed-in viewer, a public bookmark and
                        // clubs enabled in the configuration; otherwise the button is hidden.
                        if ((!wlContext.User.IsAnonymous && !userBookmark.IsPrivate) && SBConfiguration.Instance().EnableClub)
                            CommendToMyClubButton.Url = ChannelUrls.Instance().CommendPostToClub(ApplicationType.Bookmark, userBookmark.BookmarkID);
                        else
                            CommendToMyClubButton.Visible = false;
                    }
                }
            }
        }

        public void bookmarksRepeater_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // CommandArgument must be a numeric string, because int.Parse throws on anything else.
            // Commands other than Vote and Delete are ignored.
            switch (e.CommandName)
            {
                case "Vote":
                    // Anonymous vote clicks do nothing. A signed-in vote is stored as a backing
                    // vote under the viewer's ID and name.
                    if (!wlContext.User.IsAnonymous)
                    {
                        BookmarkVote vote = new BookmarkVote();
                        vote.UserID = wlContext.User.UserID;
                        vote.Author = wlContext.User.DisplayName;
                        vote.BookmarkID = int.Parse((string)e.CommandArgument);
                        vote.IsBacker = true;
                        SpaceBuilder.Bookmarks.Components.Bookmarks.Vote(vote);

                        // Rebinding reloads the votes and counts, so the row now shows the voted
                        // state.
                        Bind();
                    }
                    break;
                case "Delete":
                    {
                        // Permissions are checked again on the server, so a Delete posted without
                        // the rights shown in ItemDataBound is ignored. The entry is removed under
                        // the domain user's ID.
                        if (IsUserDomainOwner || wlContext.User.IsBookmarkAdministrator || wlContext.User.IsUserDomainAdministrator)
                        {
                            SpaceBuilder.Bookmarks.Components.Bookmarks.DeleteUserBookmark(CurrentDomainUser.UserID,
                                                                                           int.Parse((string)e.CommandArgument));
                            Bind();
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
