/*
 * Renders one club's recommended bookmarks ten per page inside a skin, and handles voting and
 * administrator deletion from the list. OnLoad reads an optional TagID from the query string and,
 * on first load only, calls Bind. Bind writes the breadcrumb and page title, loads the signed-in
 * user's votes, then fetches the page of commended posts and binds them to the repeater. For each
 * row the ItemDataBound handler loads the full bookmark and fills the skin's controls, checking
 * the loaded votes to choose between the vote button and the already-voted marker. ItemCommand
 * performs a vote or delete and redirects back to the current URL so the list is rebuilt.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



using MiroVel.Utils;

using SpaceBuilder.Components;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Clubs.Components;
using SpaceBuilder.Clubs.Controls;
using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Bookmarks.Components;


namespace SpaceBuilder.Bookmarks.Controls
{
    /// <summary>
    /// Relies on the base class for CurrentClub, SkinName, SetPageTitle and the AttachChildControls
    /// hook, none of which are declared here.
    /// </summary>
    public class BookmarkListForClub : ClubDomainThemedControl
    {
        /// <summary>
        /// Request context captured in OnInit; every later method reads the current user from it,
        /// so it has to be set before OnLoad reaches Bind.
        /// </summary>
        SBContext wlContext = null;


        /// <summary>
        /// -1 means no tag filter: Bind and the commended-post query apply the tag only when it is
        /// greater than zero.
        /// </summary>
        int _tagID = -1;



        /// <summary>
        /// The signed-in user's votes, loaded in Bind and scanned by ItemDataBound to mark rows
        /// already voted on. It stays null for anonymous users, and their rows take the anonymous
        /// branch, which never reads it.
        /// </summary>
        MiroVel.Data.Utils.PagingDataSet<BookmarkVote> userVotes;


        /// <summary>
        /// Skin controls located by ID in AttachChildControls; the as casts leave a field null when
        /// the skin has no control with that ID.
        /// </summary>
        Literal breadCrumb;
        Repeater commendedPostsRepeater;
        SpaceBuilder.Controls.Utils.Pager pager;





        protected override void OnInit(EventArgs e)
        {

            // A skin set from outside wins; otherwise the default path is assigned before
            // base.OnInit runs, so the base class sees it.
            if (this.SkinName == null)
                base.SkinName = "Bookmarks/Skin-BookmarkListForClub.ascx";


            base.OnInit(e);

            wlContext = SBContext.Current;
        }


        #region CreateChildControls

        #region OnLoad
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Forces AttachChildControls to run, so the breadcrumb, repeater and pager fields are
            // filled before Bind uses them.
            this.EnsureChildControls(); //ASP.NET 2的函数，它调用CreateChildControls()

            RefreshJavaScript.RegisterRefresh(this.Page);

            // Only a positive query value replaces the property, so a missing or non-positive
            // TagID leaves any value set in markup. Example: ?TagID=0 keeps -1, and no filter
            // applies.
            if (SBContext.Current.GetIntFromQueryString("TagID", -1) > 0)
                this.TagID = SBContext.Current.GetIntFromQueryString("TagID", -1);

            // On postback the repeater is not rebound here; the vote and delete commands redirect
            // instead, and the browser's follow-up request is a fresh non-postback load that binds
            // again.
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }
        #endregion

        #region AttachChildControls
        protected override void AttachChildControls()
        {

            breadCrumb = this.FindControl("BreadCrumb") as Literal;
            commendedPostsRepeater = this.FindControl("CommendedPostsRepeater") as Repeater;
            pager = this.FindControl("Pager") as SpaceBuilder.Controls.Utils.Pager;

            // Handlers are wired on every request, postbacks included, so ItemCommand fires for
            // buttons in rows rendered on the previous request.
            if (commendedPostsRepeater != null)
            {
                commendedPostsRepeater.ItemDataBound += new RepeaterItemEventHandler(this.CommendedPostsRepeater_ItemDataBound);
                commendedPostsRepeater.ItemCommand += new RepeaterCommandEventHandler(this.CommendedPostsRepeater_ItemCommand);
            }

        }


        #endregion

        #endregion

        #region "PropertyList..."
        /// <summary>
        /// TagID
        /// </summary>
        public int TagID
        {
            get { return _tagID; }
            set { _tagID = value; }
        }

        #endregion


        #region "Bind..."

        #region Bind
        /// <summary>
        /// Order matters: the votes must be loaded before DataBind, because the repeater raises
        /// ItemDataBound during DataBind, and that handler reads userVotes.
        /// </summary>
        void Bind()
        {
            // The club name and the tag name appended below are HTML-encoded.
            string breadCrumbString = string.Format("<a href='{0}'>{1}</a> >> <a href='{2}'>圈友推荐的网摘</a>", ClubUrls.Instance().ClubDomainHome(CurrentClub.DomainName), HttpUtility.HtmlEncode(CurrentClub.ClubName), ClubUrls.Instance().BookmarkHome(CurrentClub.DomainName));
            string pageTitle = "圈友推荐的网摘";

            // A tag ID that does not resolve to a tag of this club leaves the breadcrumb and title
            // unfiltered, while the query below still filters by that ID.
            if (TagID > 0)
            {
                ClubTag tag = SpaceBuilder.Components.Tags.GetClubTag(TagID, this.CurrentClub.ClubID);
                if (tag != null)
                {
                    breadCrumbString = breadCrumbString + " >> " + HttpUtility.HtmlEncode(tag.TagName);
                    pageTitle = pageTitle + " - " + tag.TagName;
                }
            }

            this.SetPageTitle(pageTitle);


            if (breadCrumb != null)
                breadCrumb.Text = breadCrumbString;




            // Anonymous users get no vote lookup; ItemDataBound shows them a disabled vote button
            // instead.
            if (!wlContext.User.IsAnonymous)
            {
                BookmarkVoteQuery query = new BookmarkVoteQuery();
                query.UserID = this.wlContext.User.UserID;
                query.SortBy = SortBookmarkVotesBy.VoteDate;
                query.SortOrder = SortOrder.Descending;

                // The votes are requested newest first with a page size of 500 and IgnorePaging
                // set; the result's records are then scanned in full for each row.
                query.PageSize = 500;
                query.IgnorePaging = true;


                userVotes = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmarkVotes(query);
            }


            CommendedPostQuery commendedPostQuery = new CommendedPostQuery();
            commendedPostQuery.ClubID = this.CurrentClub.ClubID;
            commendedPostQuery.ApplicationType = ApplicationType.Bookmark;
            if (TagID > 0)
                commendedPostQuery.TagID = TagID;

            // IncludeTags is off; the row handler reads tags from the bookmark it loads itself,
            // not from the commended post.
            commendedPostQuery.IncludeTags = false;

            commendedPostQuery.PageSize = 10;
            // The pager's current index picks which page of ten is fetched. With 25 records the
            // pager then gets TotalRecords 25 and PageSize 10, which gives three pages.
            commendedPostQuery.PageIndex = pager.PageIndex;

            MiroVel.Data.Utils.PagingDataSet<CommendedPost> records = CommendedPosts.GetCommendedPosts(commendedPostQuery);
            // With no records the repeater is never bound and the pager's total and size are left
            // unset.
            if (records.TotalRecords > 0)
            {
                pager.TotalRecords = records.TotalRecords;
                pager.PageSize = commendedPostQuery.PageSize;

                commendedPostsRepeater.DataSource = records.Records;
                commendedPostsRepeater.DataBind();
            }
        }


        /// <summary>
        /// CommendedPostsRepeater_ItemDataBound
        /// </summary>
        private void CommendedPostsRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data item, so only data and alternating
            // rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                CommendedPost cp = e.Item.DataItem as CommendedPost;
                if (cp != null)
                {
                    // The commended post's PostID is used as the bookmark ID. When no bookmark
                    // comes back, the row's controls stay as the skin renders them.
                    Bookmark b = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmark(cp.PostID, true);

                    if (b != null)
                    {
                        HyperLink backerCount = e.Item.FindControl("BackerCount") as HyperLink;
                        if (backerCount != null)
                        {
                            // The backer count is a number, so it is placed into the markup
                            // without encoding, and the link opens the bookmark's backers view.
                            backerCount.Text = string.Format("<span class='label3'>{0}</span><br/><span class='noteMessage'>人支持</span>", b.BackerCount);
                            backerCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(b.BookmarkID, (int)BookmarkShowMode.Backers);
                        }


                        LinkButton voteButton = e.Item.FindControl("VoteButton") as LinkButton;
                        Literal isVoted = e.Item.FindControl("IsVoted") as Literal;
                        HtmlContainerControl isVotedDiv = e.Item.FindControl("IsVotedDiv") as HtmlContainerControl;

                        //验证当前用户是否已经投过票了
                        if (wlContext.User.IsAnonymous)
                        {
                            // Anonymous visitors see the vote button disabled, with a tooltip
                            // saying they must log in; no command argument is set.
                            voteButton.Visible = true;
                            voteButton.Enabled = false;
                            voteButton.ToolTip = "只有登录以后才能进行投票";
                        }
                        else
                        {
                            //验证当前用户是否投过票
                            foreach (BookmarkVote bv in userVotes.Records)
                            {
                                // Linear scan of the loaded votes for each row. A match reveals
                                // the already-voted marker and stops the scan.
                                if (bv.BookmarkID == b.BookmarkID)
                                {
                                    isVotedDiv.Visible = true;
                                    break;
                                }
                            }

                            // The vote button is shown, with the bookmark ID as its argument, only
                            // when the scan did not reveal the marker; ItemCommand parses that
                            // argument back to an int.
                            if (!isVotedDiv.Visible)
                            {
                                voteButton.Visible = true;
                                voteButton.CommandArgument = b.BookmarkID.ToString();
                            }
                        }


                        #region "目标相关"

                        HyperLink title = e.Item.FindControl("Title") as HyperLink;
                        if (title != null)
                        {
                            // The display text is cut to 45 characters and encoded, while the
                            // tooltip keeps the full title. The link goes through the redirect URL
                            // built from the bookmark ID rather than straight to the address.
                            title.Text = HttpUtility.HtmlEncode(StringUtils.Trim(b.Title, 45));
                            title.ToolTip = b.Title;
                            title.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect(b.BookmarkID, b.BookmarkUrl);
                            title.Attributes["target"] = "_blank";
                        }

                        HyperLink author = e.Item.FindControl("Author") as HyperLink;
                        if (author != null)
                        {
                            author.CssClass = "noteMessage";
                            author.Text = HttpUtility.HtmlEncode(b.Author);
                            author.NavigateUrl = UserUrls.Instance().UserChannelHome(b.UserID, UserDomainMenuType.Bookmarks);
                            author.Attributes["target"] = "_blank";
                        }


                        Literal createDate = e.Item.FindControl("CreateDate") as Literal;
                        if (createDate != null)
                            createDate.Text = string.Format("<span class='noteMessage'>于 {0} 首次收藏</span>", SpaceBuilder.Utils.Formatter.FormatFriendlyDate(b.CreateDate));


                        //复制网摘按钮
                        if (!wlContext.User.IsAnonymous && wlContext.User.UserType == UserType.Administrator && b.UserID != wlContext.User.UserID)
                        {
                            // The copy link is shown only to administrators viewing another user's
                            // bookmark. It opens the copy page in a 625 by 650 popup window named
                            // favorite and focuses it.
                            HyperLink copyButton = e.Item.FindControl("CopyButton") as HyperLink;
                            if (copyButton != null)
                            {
                                copyButton.Visible = true;

                                copyButton.NavigateUrl = "javascript:void(ToMyFavorite=window.open('" + WebUtils.FullPath(BookmarkUrls.Instance().CopyBookmark(b.BookmarkID)) + "','favorite','location=no,toolbar=no,scrollbars=auto,width=625,height=650,status=no,resizable=yes'));ToMyFavorite.focus();";
                                copyButton.Text = "[复制到我的网摘]";
                            }
                        }


                        Literal brief = e.Item.FindControl("Brief") as Literal;
                        if (brief != null)
                            brief.Text = HttpUtility.HtmlEncode(StringUtils.Trim(b.Brief, 120));


                        Image thumbnail = e.Item.FindControl("Thumbnail") as Image;
                        // The thumbnail is shown, and its width fixed at 100, only when the
                        // bookmark has a thumbnail URL.
                        if (thumbnail != null && !ValueHelper.IsNullOrEmpty(b.Thumbnail))
                        {
                            thumbnail.Visible = true;
                            thumbnail.ImageUrl = b.Thumbnail;
                            thumbnail.Width = new Unit(100);
                        }

                        HyperLink category = e.Item.FindControl("Category") as HyperLink;
                        if (category != null)
                        {
                            // The category label is looked up in the wordbook by enum value,
                            // falling back to an empty string when that value has no entry.
                            category.Text = ValueHelper.SafeWordValue(Wordbook.Instance().BookmarkCategory, (int)b.Category, string.Empty);
                            category.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory((int)b.Category);
                        }


                        Literal tags = e.Item.FindControl("Tags") as Literal;
                        if (tags != null && b.Tags != null && b.Tags.Count > 0)
                        {
                            foreach (UserTag tag in b.Tags)
                            {
                                // Each tag is appended to the literal's existing text as a link to
                                // the site-wide tag list. The URL and name are encoded, and the
                                // counts are inserted as plain numbers.
                                tags.Text += string.Format("<a href='{0}' title='此标签有{1}人定义，共有{2}个网摘'>{3}<span class='annotation'>({4})</span></a>&nbsp;&nbsp;", HttpUtility.HtmlEncode(ChannelUrls.Instance().ListBookmarksByTag(tag.TagName)), tag.UserCount, tag.ItemCountOfSite, HttpUtility.HtmlEncode(tag.TagName), tag.ItemCountOfSite);
                            }
                        }


                        HyperLink bookmarkUrl = e.Item.FindControl("BookmarkUrl") as HyperLink;
                        if (bookmarkUrl != null)
                        {
                            // The visible URL is cut to 30 characters and encoded; the tooltip
                            // carries the full address.
                            bookmarkUrl.Text = HttpUtility.HtmlEncode(StringUtils.Trim(b.BookmarkUrl, 30));
                            bookmarkUrl.ToolTip = b.BookmarkUrl;
                            bookmarkUrl.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect(b.BookmarkID, b.BookmarkUrl);
                            bookmarkUrl.Attributes["target"] = "_blank";
                        }

                        HyperLink commentCount = e.Item.FindControl("CommentCount") as HyperLink;
                        if (commentCount != null)
                        {
                            commentCount.Text = string.Format("评论({0})", b.CommentCount);
                            commentCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(b.BookmarkID, (int)BookmarkShowMode.Comments);
                        }

                        HyperLink userCount = e.Item.FindControl("UserCount") as HyperLink;
                        if (userCount != null)
                        {
                            userCount.Text = string.Format("共有 {0} 人收藏", b.UserCount);
                            userCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark(b.BookmarkID, (int)BookmarkShowMode.BookmarkUsers);
                        }


                        Literal hitTimes = e.Item.FindControl("HitTimes") as Literal;
                        if (hitTimes != null)
                            hitTimes.Text = string.Format("累计点击:{0}", b.HitTimes);


                        Literal dayHitTimes = e.Item.FindControl("DayHitTimes") as Literal;
                        if (dayHitTimes != null)
                            dayHitTimes.Text = string.Format("今日点击:{0}", b.DayHitTimes);
                        #endregion


                        // The update, delete and commend controls appear only for bookmark
                        // administrators. ItemCommand checks the same flag again before deleting,
                        // so a Delete command posted by anyone else does nothing.
                        if (this.wlContext.User.IsBookmarkAdministrator)
                        {
                            SpaceBuilder.Controls.Utils.ModalLink updateButton = e.Item.FindControl("UpdateButton") as SpaceBuilder.Controls.Utils.ModalLink;
                            if (updateButton != null)
                            {
                                updateButton.Visible = true;
                                updateButton.Text = "[更新]";
                                updateButton.Url = ChannelUrls.Instance().UpdateBookmark(b.BookmarkID);
                            }


                            LinkButton deleteButton = e.Item.FindControl("DeleteButton") as LinkButton;
                            if (deleteButton != null)
                            {
                                deleteButton.Text = "[删除]";
                                deleteButton.CommandArgument = b.BookmarkID.ToString();
                                deleteButton.CommandName = "Delete";
                                deleteButton.Visible = true;
                                // The confirm dialog returns false when the user declines, which
                                // cancels the postback.
                                deleteButton.Attributes["onclick"] = "if ( !confirm('确认要删除该网摘吗？') ) {return false; } ";
                            }

                            SpaceBuilder.Controls.Utils.ModalLink commendButton = e.Item.FindControl("CommendButton") as SpaceBuilder.Controls.Utils.ModalLink;
                            if (commendButton != null)
                            {
                                commendButton.Text = "[推荐]";

                                commendButton.Visible = true;
                                commendButton.Url = GlobalUrls.Instance().CreateCommendedItem(CommendType.Bookmark, b.BookmarkID);
                            }
                        }


                        SpaceBuilder.Controls.Utils.ModalLink commendToMyClubButton = e.Item.FindControl("CommendToMyClubButton") as SpaceBuilder.Controls.Utils.ModalLink;
                        if (commendToMyClubButton != null)
                        {
                            // Recommending to a club is offered only to signed-in users and only
                            // for bookmarks not marked private; in every other case the control is
                            // hidden.
                            if (!wlContext.User.IsAnonymous && !b.IsPrivate)
                                commendToMyClubButton.Url = ChannelUrls.Instance().CommendPostToClub(ApplicationType.Bookmark, b.BookmarkID);
                            else
                                commendToMyClubButton.Visible = false;
                        }




                        #region "来自 CommendPost 对象的信息"
                        HyperLink commender = e.Item.FindControl("Commender") as HyperLink;
                        if (commender != null)
                        {
                            // The commender's name is cut to 20 characters for display, while the
                            // tooltip uses the full name.
                            commender.Text = HttpUtility.HtmlEncode(StringUtils.Trim(cp.Commender, 20));
                            commender.ToolTip = "查看 " + cp.Commender + " 的空间";
                            commender.NavigateUrl = UserUrls.Instance().UserChannelHome(cp.CommenderUserID, UserDomainMenuType.Post);
                            commender.Attributes["target"] = "_blank";
                        }

                        Literal commendedDate = e.Item.FindControl("CommendedDate") as Literal;
                        if (commendedDate != null)
                            commendedDate.Text = SpaceBuilder.Utils.Formatter.FormatDate(cp.CommendedDate);
                        #endregion


                    }
                }
            }

        }
        #endregion

        #region CommendedPostsRepeater_ItemCommand
        /// <summary>
        /// Both commands redirect to the raw URL with endResponse true, which ends the current
        /// request. The reload then runs Bind again and shows the new vote state or the list
        /// without the deleted row.
        /// </summary>
        public void CommendedPostsRepeater_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Vote":
                    // Votes from anonymous users are ignored, even though their disabled button is
                    // rendered.
                    if (!wlContext.User.IsAnonymous)
                    {
                        BookmarkVote bv = new BookmarkVote();
                        bv.UserID = wlContext.User.UserID;
                        bv.Author = wlContext.User.DisplayName;
                        // int.Parse throws on a non-numeric argument; the argument is the
                        // BookmarkID string set on the vote button in ItemDataBound.
                        bv.BookmarkID = int.Parse((string)e.CommandArgument);
                        // Every vote cast from this list sets IsBacker to true.
                        bv.IsBacker = true;

                        SpaceBuilder.Bookmarks.Components.Bookmarks.Vote(bv);
                        this.Context.Response.Redirect(this.wlContext.RawUrl, true);
                    }
                    break;
                case "Delete":
                    if (this.wlContext.User.IsBookmarkAdministrator)
                    {
                        SpaceBuilder.Bookmarks.Components.Bookmarks.DeleteBookmark(int.Parse((string)e.CommandArgument));
                        this.Context.Response.Redirect(this.wlContext.RawUrl, true);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        #endregion
    }
}
