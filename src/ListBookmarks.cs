/*
 * Renders a paged, sortable list of bookmarks from a skin, filtered by category or tag. OnInit
 * picks the skin and caches the request context. OnLoad copies the Category, TagName and SortBy
 * query values into the properties and calls Bind, which also runs again after a page change, a
 * vote or a delete. Bind loads the signed-in user's votes, queries one page of bookmarks, marks
 * the active sort tab, builds the sort links and binds the repeater. The row handler fills each
 * item and checks those votes to choose between a vote button and a voted marker.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using MiroVel.Utils;
using MiroVel.Data.Utils;
using SpaceBuilder.Bookmarks.Components;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Components;
using SpaceBuilder.Utils;
using SortOrder = SpaceBuilder.Components.SortOrder;

namespace SpaceBuilder.Bookmarks.Controls
{
    public class ListBookmarks : TemplatedWebControl
    {
        /// <summary>
        /// Request context captured in OnInit; every later step reads the current user and the
        /// query string from it.
        /// </summary>
        private SBContext wlContext;
        /// <summary>
        /// Votes of the signed-in user, reloaded on each Bind. It stays unset for anonymous
        /// visitors, and rows never read it for them.
        /// </summary>
        private PagingDataSet<BookmarkVote> userVotes;

        private PostBackPager pager;
        private Repeater bookmarksRepeater;
        /// <summary>
        /// Each sort option pairs a list item and a hyperlink. Bind marks the item's class as
        /// selected and points the link at the list re-sorted by that option.
        /// </summary>
        private HtmlControl rankByCreateDateLi;
        private HyperLink rankByCreateDate;
        private HtmlControl rankByBackerCountLi;
        private HyperLink rankByBackerCount;
        private HtmlControl rankByUserCountLi;
        private HyperLink rankByUserCount;
        private HtmlControl rankByCommentCountLi;
        private HyperLink rankByCommentCount;
        private HtmlControl rankByDayHitTimesLi;
        private HyperLink rankByDayHitTimes;
        private HtmlControl rankByWeekHitTimesLi;
        private HyperLink rankByWeekHitTimes;
        private HtmlControl rankByHitTimesLi;
        private HyperLink rankByHitTimes;
        /// <summary>
        /// When this block is present and ListForTags is set, Bind hides it and shows a tag heading
        /// instead.
        /// </summary>
        private HtmlControl categoryNav;
        private HtmlControl skinTitle;
        private Literal bookmarkRankListTitle;

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the default bookmark list skin. The skin file name is
            // set ahead of base.OnInit.
            if (SkinName == null)
                ExternalSkinFileName = "Bookmarks/Skin-ListBookmarks.ascx";
            else
                ExternalSkinFileName = SkinName;

            wlContext = SBContext.Current;
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Makes sure the skin's child controls exist before Bind reads the pager, the repeater
            // and the sort links.
            this.EnsureChildControls();

            RefreshJavaScript.RegisterRefresh(Page);

            //根据参数设置相关属性
            if (wlContext.GetIntFromQueryString("Category", 0) > 0)
                this.Category = wlContext.GetIntFromQueryString("Category", 0);
            // A query value only replaces the property when it is present: a positive Category, a
            // non-empty TagName or a positive SortBy. For example, Category=0 keeps the default of
            // -1, which means no category filter.
            if (!ValueHelper.IsNullOrEmpty(wlContext.GetStringFromQueryString("TagName", string.Empty)))
            {
                this.BookmarkTagName = wlContext.GetStringFromQueryString("TagName", string.Empty);
                // A tag named span is cleared, so the list is shown without a tag filter.
                if (BookmarkTagName == "span")//防止伪静态错误
                {
                    this.BookmarkTagName = "";
                }
            }
            // Any positive integer is cast straight to SortBookmarksBy. A value that matches no
            // case in Bind's switch highlights the backer tab.
            if (wlContext.GetIntFromQueryString("SortBy", 0) > 0)
            {
                this.SortBy = (SortBookmarksBy)wlContext.GetIntFromQueryString("SortBy", 0);
            }
            // Bind runs on every load, postbacks included. A pager or row event handled later in
            // the same request binds again with the updated state.
            Bind();

        }
        /// <summary>
        /// 加载附属控件
        /// </summary>
        protected override void AttachChildControls()
        {
            // All controls are found by ID in the skin, so these IDs must match its markup. The
            // pager and repeater handlers are wired here so page changes and row commands reach
            // this control.
            pager = FindControl("Pager") as PostBackPager;
            pager.PageIndexChanged += new PagerEventHandler(pager_PageIndexChanged);
            bookmarksRepeater = this.FindControl("BookmarksRepeater") as Repeater;
            bookmarksRepeater.ItemDataBound += new RepeaterItemEventHandler(BookmarksRepeater_ItemDataBound);
            bookmarksRepeater.ItemCommand += new RepeaterCommandEventHandler(BookmarksRepeater_ItemCommand);
            rankByCreateDateLi = FindControl("RankByCreateDateLi") as HtmlControl;
            rankByCreateDate = FindControl("RankByCreateDate") as HyperLink;
            rankByBackerCountLi = FindControl("RankByBackerCountLi") as HtmlControl;
            rankByBackerCount = FindControl("RankByBackerCount") as HyperLink;
            rankByUserCountLi = FindControl("RankByUserCountLi") as HtmlControl;
            rankByUserCount = FindControl("RankByUserCount") as HyperLink;
            rankByCommentCountLi = FindControl("RankByCommentCountLi") as HtmlControl;
            rankByCommentCount = FindControl("RankByCommentCount") as HyperLink;
            rankByDayHitTimesLi = FindControl("RankByDayHitTimesLi") as HtmlControl;
            rankByDayHitTimes = FindControl("RankByDayHitTimes") as HyperLink;
            rankByWeekHitTimesLi = FindControl("RankByWeekHitTimesLi") as HtmlControl;
            rankByWeekHitTimes = FindControl("RankByWeekHitTimes") as HyperLink;
            rankByHitTimesLi = FindControl("RankByHitTimesLi") as HtmlControl;
            rankByHitTimes = FindControl("RankByHitTimes") as HyperLink;
            // The skin must use the exact ID CagegoryNav. If that ID is absent, categoryNav stays
            // null and Bind skips the tag heading block.
            categoryNav = FindControl("CagegoryNav") as HtmlControl;
            skinTitle = FindControl("SkinTitle") as HtmlControl;
            bookmarkRankListTitle = FindControl("BookmarkRankListTitle") as Literal;
        }

        /// <summary>
        /// Rebinds so that the query reads the pager's current PageIndex.
        /// </summary>
        void pager_PageIndexChanged(object sender, PagerEventArgs e)
        {
            Bind();
        }

        #region private method
        private void Bind()
        {
            // Votes are fetched only for signed-in users, newest first and with IgnorePaging set.
            // The row handler scans them for each bookmark's id.
            if (!wlContext.User.IsAnonymous)
            {
                BookmarkVoteQuery findUserVotes = new BookmarkVoteQuery();
                findUserVotes.UserID = wlContext.User.UserID;
                findUserVotes.SortBy = SortBookmarkVotesBy.VoteDate;
                findUserVotes.SortOrder = SortOrder.Descending;
                findUserVotes.PageSize = 500;
                findUserVotes.IgnorePaging = true;
                userVotes = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmarkVotes(findUserVotes);
            }
            // The query is built from the properties. Category filters only when positive, and a
            // tag filters only when non-empty.
            BookmarkQuery q = new BookmarkQuery();
            if (Category > 0)
                q.Category = (BookmarkCategory)Category;
            if (!ValueHelper.IsNullOrEmpty(BookmarkTagName))
                q.TagName = BookmarkTagName;
            q.PrivateType = PrivateType.All;
            q.IncludeTags = true;
            q.SortBy = this.SortBy;
            q.SortOrder = this.SortOrder;
            // PageSize comes from DisplayItemCount and PageIndex from the pager, so the default of
            // 10 gives ten bookmarks per pager page.
            q.PageSize = DisplayItemCount;
            q.PageIndex = pager.PageIndex;
            PagingDataSet<Bookmark> bookmarkList = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmarks(q, false, true);
            // The pager's total and page size are only updated when the query returns a result.
            if (bookmarkList != null)
            {
                if (pager != null)
                {
                    pager.TotalRecords = bookmarkList.TotalRecords;
                    pager.PageSize = q.PageSize;
                }
            }
            // Exactly one sort tab gets the class selected. A SortBy that is not listed falls back
            // to the backer tab.
            switch (this.SortBy)
            {
                case SortBookmarksBy.UserCount:
                    rankByUserCountLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.HitTimes:
                    rankByHitTimesLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.DayHitTimes:
                    rankByDayHitTimesLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.WeekHitTimes:
                    rankByWeekHitTimesLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.CommentCount:
                    rankByCommentCountLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.BackerCount:
                    rankByBackerCountLi.Attributes["class"] = "selected";
                    break;
                case SortBookmarksBy.CreateDate:
                    rankByCreateDateLi.Attributes["class"] = "selected";
                    break;
                default:
                    rankByBackerCountLi.Attributes["class"] = "selected";
                    break;
            }
            // Sort links keep the current filter: a category takes precedence over a tag, and with
            // neither the links point at the unfiltered list. For example, Category 3 gives seven
            // links, each built by ListBookmarksByCategory(3, sort).
            if (Category > 0)
            {
                rankByCreateDate.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.CreateDate);
                rankByUserCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.UserCount);
                rankByBackerCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.BackerCount);
                rankByCommentCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.CommentCount);
                rankByDayHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.DayHitTimes);
                rankByWeekHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.WeekHitTimes);
                rankByHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory(Category, (int)SortBookmarksBy.HitTimes);
            }
            else
            {
                if (!ValueHelper.IsNullOrEmpty(BookmarkTagName))
                {
                    rankByCreateDate.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.CreateDate);
                    rankByUserCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.UserCount);
                    rankByBackerCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.BackerCount);
                    rankByCommentCount.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.CommentCount);
                    rankByDayHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.DayHitTimes);
                    rankByWeekHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.WeekHitTimes);
                    rankByHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarksByTag(BookmarkTagName, (int)SortBookmarksBy.HitTimes);
                }
                else
                {
                    rankByCreateDate.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.CreateDate);
                    rankByUserCount.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.UserCount);
                    rankByBackerCount.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.BackerCount);
                    rankByCommentCount.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.CommentCount);
                    rankByDayHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.DayHitTimes);
                    rankByWeekHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.WeekHitTimes);
                    rankByHitTimes.NavigateUrl = ChannelUrls.Instance().ListBookmarks((int)SortBookmarksBy.HitTimes);
                }
            }
            // The tag heading replaces the category navigation only when that control exists and
            // ListForTags is set. The tag name is HTML-encoded because it comes from the query
            // string.
            if (categoryNav != null)
            {
                if (this.ListForTags)
                {
                    categoryNav.Visible = false;
                    skinTitle.Visible = false;
                    bookmarkRankListTitle.Visible = true;
                    bookmarkRankListTitle.Text = string.Format("标签“{0}”下的网摘", HttpUtility.HtmlEncode(BookmarkTagName));
                }
            }
            // Binding the page's records raises BookmarksRepeater_ItemDataBound once for each row.
            bookmarksRepeater.DataSource = bookmarkList.Records;
            bookmarksRepeater.DataBind();
           
        }

        /// <summary>
        /// Fills one row from its Bookmark and skips headers, footers and separators. Most controls
        /// are optional: each is looked up by ID and filled only when the skin's item template
        /// contains it.
        /// </summary>
        private void BookmarksRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Bookmark bookmark = (Bookmark)e.Item.DataItem;
                if (bookmark != null)
                {
                    #region 统计数
                    HyperLink backerCount = e.Item.FindControl("BackerCount") as HyperLink;
                    if (backerCount != null)
                    {
                        // The count is shown as HTML and links to the bookmark's backers view.
                        backerCount.Text = string.Format("<span class='label3'>{0}</span><br/><span class='noteMessage'>人支持</span>", bookmark.BackerCount);
                        backerCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID, (int)BookmarkShowMode.Backers);
                    }
                    #endregion
                    #region 投票
                    LinkButton voteButton = e.Item.FindControl("VoteButton") as LinkButton;
                    Literal isVoted = e.Item.FindControl("IsVoted") as Literal;
                    HtmlContainerControl isVotedDiv = e.Item.FindControl("IsVotedDiv") as HtmlContainerControl;
                    // The vote button, IsVoted and IsVotedDiv are used without null checks, so the
                    // item template must contain them. Anonymous visitors see a disabled button
                    // with a sign-in hint.
                    if (wlContext.User.IsAnonymous)
                    {
                        voteButton.Visible = true;
                        voteButton.Enabled = false;
                        voteButton.ToolTip = "只有登录以后才能进行投票";
                    }
                    else
                    {
                        // Linear scan of the user's votes. If the user voted on ids 5 and 9, the
                        // row for bookmark 9 shows the voted marker, and the scan stops at the
                        // first match.
                        foreach (BookmarkVote userVote in userVotes.Records)
                        {
                            if (userVote.BookmarkID == bookmark.BookmarkID)
                            {
                                isVotedDiv.Visible = true;
                                break;
                            }
                        }
                        // The marker's visibility doubles as the found flag, which relies on the
                        // template starting it hidden. An unvoted row gets a button carrying the
                        // bookmark id for ItemCommand.
                        if (!isVotedDiv.Visible)
                        {
                            voteButton.Visible = true;
                            voteButton.CommandArgument = bookmark.BookmarkID.ToString();
                        }
                    }
                    #endregion
                    #region 网摘信息
                    HyperLink title = e.Item.FindControl("Title") as HyperLink;
                    if (title != null)
                    {
                        // The title is trimmed to 40 characters before encoding, and the full
                        // title goes in the tooltip. The link opens in a new window.
                        title.Text = HttpUtility.HtmlEncode(StringUtils.Trim(bookmark.Title, 40));
                        title.ToolTip = bookmark.Title;
                        title.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID);
                        title.Attributes["target"] = "_blank";
                    }
                    HyperLink author = e.Item.FindControl("Author") as HyperLink;
                    if (author != null)
                    {
                        author.CssClass = "noteMessage";
                        author.Text = HttpUtility.HtmlEncode(bookmark.Author);
                        // The author link leads to the owner's channel home on its post menu.
                        author.NavigateUrl = UserUrls.Instance().UserChannelHome(bookmark.UserID, UserDomainMenuType.Post);
                        author.Attributes["target"] = "_blank";
                    }
                    Literal createDate = e.Item.FindControl("CreateDate") as Literal;
                    if (createDate != null)
                        createDate.Text = string.Format("<span class='noteMessage'>于 {0} 首次收藏</span>", Formatter.FormatFriendlyDate(bookmark.CreateDate));
                    //复制到我的网摘
                    if (!wlContext.User.IsAnonymous && wlContext.User.UserType == UserType.NormalUser && bookmark.UserID != wlContext.User.UserID)
                    {
                        // The copy link is shown only to signed-in normal users on bookmarks they
                        // do not own. It opens the absolute copy URL in a 725 by 650 popup named
                        // favorite and focuses it.
                        HyperLink copyButton = e.Item.FindControl("CopyButton") as HyperLink;
                        if (copyButton != null)
                        {
                            copyButton.Visible = true;
                            copyButton.NavigateUrl = "javascript:void(ToMyFavorite=window.open('" + WebUtils.FullPath(BookmarkUrls.Instance().CopyBookmark(bookmark.BookmarkID)) + "','favorite','location=no,toolbar=no,scrollbars=auto,width=725,height=650,status=no,resizable=yes'));ToMyFavorite.focus();";
                            copyButton.Text = "复制到我的网摘";
                        }
                    }
                    Literal brief = e.Item.FindControl("Brief") as Literal;
                    if (brief != null)
                        brief.Text = HttpUtility.HtmlEncode(StringUtils.Trim(bookmark.Brief, 120));
                    Image thumbnail = e.Item.FindControl("Thumbnail") as Image;
                    // The thumbnail is shown at width 100 only when the bookmark has a thumbnail
                    // URL.
                    if (thumbnail != null && !ValueHelper.IsNullOrEmpty(bookmark.Thumbnail))
                    {
                        thumbnail.Visible = true;
                        thumbnail.ImageUrl = bookmark.Thumbnail;
                        thumbnail.Width = 100;
                    }
                    Literal tags = e.Item.FindControl("Tags") as Literal;
                    if (tags != null && bookmark.Tags != null && bookmark.Tags.Count > 0)
                    {
                        foreach (UserTag tag in bookmark.Tags)
                        {
                            // Each tag appends an anchor to the literal. The URL is
                            // attribute-encoded and the name HTML-encoded, the tooltip shows the
                            // tag's user count and site item count, and the site count is repeated
                            // in brackets.
                            tags.Text += string.Format("<a href='{0}' title='此标签有{1}人定义，共有{2}个网摘'>{3}<span class='annotation'>({4})</span></a>&nbsp;&nbsp;"
                                , HttpUtility.HtmlAttributeEncode(ChannelUrls.Instance().ListBookmarksByTag(tag.TagName)), tag.UserCount, tag.ItemCountOfSite, HttpUtility.HtmlEncode(tag.TagName), tag.ItemCountOfSite);
                        }
                    }
                    HyperLink bookmarkUrl = e.Item.FindControl("BookmarkUrl") as HyperLink;
                    if (bookmarkUrl != null)
                    {
                        // The visible URL is trimmed to 30 characters, while the link goes through
                        // BookmarkRedirect with the bookmark id instead of pointing straight at
                        // the address.
                        bookmarkUrl.Text = HttpUtility.HtmlEncode(StringUtils.Trim(bookmark.BookmarkUrl, 30));
                        bookmarkUrl.ToolTip = bookmark.BookmarkUrl;
                        bookmarkUrl.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect(bookmark.BookmarkID,bookmark.BookmarkUrl);
                        bookmarkUrl.Attributes["target"] = "_blank";
                    }
                    HyperLink commentCount = e.Item.FindControl("CommentCount") as HyperLink;
                    if (commentCount != null)
                    {
                        // The comment count links to the bookmark's comments view, and the user
                        // count below links to its bookmark-users view.
                        commentCount.Text = string.Format("评论({0})", bookmark.CommentCount);
                        commentCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID, (int)BookmarkShowMode.Comments);
                    }
                    HyperLink userCount = e.Item.FindControl("UserCount") as HyperLink;
                    if (userCount != null)
                    {
                        userCount.Text = string.Format("共有 {0} 人收藏", bookmark.UserCount);
                        userCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID, (int)BookmarkShowMode.BookmarkUsers);
                    }
                    // The three hit counters are plain text without links.
                    Literal hitTimes = e.Item.FindControl("HitTimes") as Literal;
                    if (hitTimes != null)
                        hitTimes.Text = string.Format("累计点击:{0}", bookmark.HitTimes);
                    Literal weekHitTimes = e.Item.FindControl("WeekHitTimes") as Literal;
                    if (weekHitTimes != null)
                        weekHitTimes.Text = string.Format("本周点击:{0}", bookmark.WeekHitTimes);
                    Literal dayHitTimes = e.Item.FindControl("DayHitTimes") as Literal;
                    if (dayHitTimes != null)
                        dayHitTimes.Text = string.Format("今日点击:{0}", bookmark.DayHitTimes);

                    #endregion

                    #region 管理选项
                    // The edit and delete controls appear only for bookmark administrators, and
                    // ItemCommand checks that role again before deleting.
                    if (wlContext.User.IsBookmarkAdministrator)
                    {
                        ModalLink updateButton = e.Item.FindControl("UpdateButton") as ModalLink;
                        if (updateButton != null)
                        {
                            updateButton.Visible = true;
                            updateButton.Url = ChannelUrls.Instance().UpdateBookmark(bookmark.BookmarkID);
                        }
                        LinkButton deleteButton = e.Item.FindControl("DeleteButton") as LinkButton;
                        if (deleteButton != null)
                        {
                            deleteButton.Text = "删除";
                            deleteButton.CommandArgument = bookmark.BookmarkID.ToString();
                            deleteButton.CommandName = "Delete";
                            deleteButton.Visible = true;
                            // The confirm dialog returns false on cancel, which stops the
                            // postback. Its CommandName Delete is the one ItemCommand handles.
                            deleteButton.Attributes["onclick"] = "if ( !confirm('确认要删除该网摘吗？') ) {return false; } ";
                        }
                    }
                    #endregion

                    #region 推荐到群组
                    ModalLink commendToMyClubButton = e.Item.FindControl("CommendToMyClubButton") as ModalLink;
                    if (commendToMyClubButton != null)
                    {
                        // The club recommendation link is hidden for anonymous visitors and for
                        // private bookmarks.
                        if (!wlContext.User.IsAnonymous && !bookmark.IsPrivate)
                            commendToMyClubButton.Url = ChannelUrls.Instance().CommendPostToClub(ApplicationType.Bookmark, bookmark.BookmarkID);
                        else
                            commendToMyClubButton.Visible = false;
                    }
                    #endregion

                    #region 推荐到首页
                    ModalLink commendItemButton = e.Item.FindControl("CommendItemButton") as ModalLink;
                    if (commendItemButton != null)
                    {
                        // The homepage recommendation is shown only to administrators and only for
                        // public bookmarks.
                        if (wlContext.User.IsBookmarkAdministrator && !bookmark.IsPrivate)
                        {
                            commendItemButton.Visible = true;
                            commendItemButton.Url = GlobalUrls.Instance().CreateCommendedItem(CommendType.Bookmark, bookmark.BookmarkID);
                        }
                    }
                    #endregion

                }
            }
        }
        /// <summary>
        /// 网摘ItemCommand事件
        /// </summary>
        public void BookmarksRepeater_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Commands carry the bookmark id as a string in CommandArgument, set when the row was
            // bound. Each branch re-checks the user before acting and rebinds afterwards.
            switch (e.CommandName)
            {
                case "Vote":
                    #region 投票

                    if (!wlContext.User.IsAnonymous)
                    {
                        BookmarkVote bookmarkVote = new BookmarkVote();
                        bookmarkVote.UserID = wlContext.User.UserID;
                        bookmarkVote.Author = wlContext.User.DisplayName;
                        bookmarkVote.BookmarkID = int.Parse((string)e.CommandArgument);
                        // Records a backing vote for the current user.
                        bookmarkVote.IsBacker = true;
                        SpaceBuilder.Bookmarks.Components.Bookmarks.Vote(bookmarkVote);
                        // Rebinding reloads userVotes with the new vote, so the row switches from
                        // the button to the voted marker.
                        Bind();
                    }
                    break;
                    #endregion
                case "Delete":
                    #region 删除

                    if (wlContext.User.IsBookmarkAdministrator)
                    {
                        SpaceBuilder.Bookmarks.Components.Bookmarks.DeleteBookmark(int.Parse((string)e.CommandArgument));
                        // Rebinds so the deleted bookmark drops out and the pager total is
                        // refreshed.
                        Bind();
                    }
                    break;
                    #endregion
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// 网摘分类
        /// </summary>
        private int _category = -1;
        /// <summary>
        /// A default of -1 means all categories; only positive values filter the query and the sort
        /// links.
        /// </summary>
        public int Category
        {
            get { return _category; }
            set { _category = value; }
        }


        /// <summary>
        /// 网摘标签
        /// </summary>
        private string tagName = string.Empty;
        /// <summary>
        /// An empty value means no tag filter. When set, the value is HTML-encoded wherever it is
        /// shown.
        /// </summary>
        public string BookmarkTagName
        {
            get { return tagName; }
            set { tagName = value; }
        }

        /// <summary>
        /// 排序方式（升序、降序）
        /// </summary>
        private SortOrder sortOrder = SortOrder.Descending;
        /// <summary>
        /// Defaults to descending. No query parameter sets it, so only markup or code changes the
        /// direction.
        /// </summary>
        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        private SortBookmarksBy sortBy = SortBookmarksBy.CreateDate;
        /// <summary>
        /// Defaults to CreateDate. The query string's SortBy overrides it in OnLoad when positive.
        /// </summary>
        public SortBookmarksBy SortBy
        {
            get { return sortBy; }
            set
            {
                sortBy = value;
            }
        }

        /// <summary>
        /// Only takes effect when the skin has the category navigation control.
        /// </summary>
        private bool listForTags = false;
        /// <summary>
        /// 只是列出用过这些标签的网摘，不进行分类
        /// </summary>
        public bool ListForTags
        {
            get { return listForTags; }
            set { listForTags = value; }
        }

        /// <summary>
        /// Page size for the bookmark query; the default is 10.
        /// </summary>
        private int displayItemCount = 10;
        public int DisplayItemCount
        {
            get { return displayItemCount; }
            set { displayItemCount = value; }
        }
        #endregion
    }
}
