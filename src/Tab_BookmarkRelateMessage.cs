/*
 * Shows the detail tabs for one bookmark, read from the BookmarkID query-string value. It includes
 * vote status, a comment box, and one list picked by the ShowMode value: comments, users who saved
 * the bookmark, or backers. OnLoad ensures the child controls, applies the query-string values,
 * and calls Bind on every request, postbacks included. Bind loads the bookmark, sets the vote and
 * comment controls by whether the user is anonymous, counts a view on the first request, and binds
 * the chosen repeater. The vote, comment and delete handlers write through the bookmark component
 * and then redirect, so the page is rebuilt from fresh data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SpaceBuilder.Components;
using SpaceBuilder.Controls;
using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Utils;
using MiroVel.Data.Utils;


using SpaceBuilder.Bookmarks.Components;

namespace SpaceBuilder.Bookmarks.Controls
{
	public class Tab_BookmarkRelateMessage : TemplatedWebControl
	{
		/// <summary>
		/// Captured in OnInit. It supplies the query-string values, the current user and the raw
		/// URL used by Bind and the click handlers.
		/// </summary>
		SBContext wlContext;
        int showedBackers = 0;

        /// <summary>
        /// Filled only for a signed-in user, and read in the same Bind call to tell whether that
        /// user has already voted for this bookmark.
        /// </summary>
        PagingDataSet<BookmarkVote> userVotes;
        PagingDataSet<BookmarkVote> bookmarkBackers;
        HyperLink backerCount;
        LinkButton voteButton;
        Literal isVoted;
        HtmlContainerControl isVotedDiv;
        HyperLink title;
        HyperLink author;
        Literal createDate;
        HyperLink copyButton;
        Image thumbnail;
        Literal brief;
        HyperLink category;
        Literal tags;
        HyperLink bookmarkUrl;
        Literal hitTimes;
        Literal dayHitTimes;
        HyperLink updateButton;
        LinkButton deleteButton;
        HtmlContainerControl bookmarkUsersDiv;
        Repeater bookmarkUsersRepeater;
        HtmlContainerControl backersDiv;
        Repeater backersRepeater;
        Repeater commentsRepeater;
        TextBox comment;
        LinkButton saveCommentButton;

        /// <summary>
        /// -1 means no bookmark. Bind loads the bookmark and sets the vote and comment controls
        /// only when this is positive.
        /// </summary>
        int bookmarkID = -1;

        /// <summary>
        /// Comments is the mode used when the query string gives no positive ShowMode.
        /// </summary>
        BookmarkShowMode _showMode = BookmarkShowMode.Comments;

		/// <summary>
		/// Initializes a new instance of the Tab_BookmarkRelateMessage class
		/// </summary>
		public Tab_BookmarkRelateMessage()
            : base()
        { }

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
				this.ExternalSkinFileName = "Bookmarks/Skin-Tab_BookmarkRelateMessage.ascx";
		    else
				this.ExternalSkinFileName = SkinName;

			wlContext = SBContext.Current;
			base.OnInit(e);

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.EnsureChildControls();

			// Only a positive value replaces the property, so a missing value or ?BookmarkID=0
			// leaves the current value, -1 by default.
			if (wlContext.GetIntFromQueryString("BookmarkID", 0) > 0)
				this.BookmarkID = wlContext.GetIntFromQueryString("BookmarkID", 0);

            // The integer is cast straight to the enum; a value that matches no case in Bind's
            // switch binds no list.
            if (wlContext.GetIntFromQueryString("ShowMode", 0) > 0)
                this.ShowMode = (BookmarkShowMode)wlContext.GetIntFromQueryString("ShowMode", 0);

			// Bind runs before the postback click handlers, which ASP.NET raises after Load, so
			// every handler sees a bound page; the view counter inside is guarded by IsPostBack.
			this.Bind();
		}


        protected override void AttachChildControls()
        {
            backerCount = this.FindControl("BackerCount") as HyperLink;

            // The vote, delete and save-comment buttons are optional in the skin; each is wired
            // only if found.
            voteButton = this.FindControl("VoteButton") as LinkButton;
            if (voteButton != null)
            {
                voteButton.Click += new EventHandler(VoteButton_Click);
            }

            isVoted = this.FindControl("IsVoted") as Literal;
            isVotedDiv = this.FindControl("IsVotedDiv") as HtmlContainerControl;
            title = this.FindControl("Title") as HyperLink;
            author = this.FindControl("Author") as HyperLink;
            createDate = this.FindControl("CreateDate") as Literal;
            copyButton = this.FindControl("CopyButton") as HyperLink;
            thumbnail = this.FindControl("Thumbnail") as Image;
            brief = this.FindControl("Brief") as Literal;
            category = this.FindControl("Category") as HyperLink;
            tags = this.FindControl("Tags") as Literal;
            bookmarkUrl = this.FindControl("BookmarkUrl") as HyperLink;
            hitTimes = this.FindControl("HitTimes") as Literal;
            dayHitTimes = this.FindControl("DayHitTimes") as Literal;
            updateButton = this.FindControl("UpdateButton") as HyperLink;
            deleteButton = this.FindControl("DeleteButton") as LinkButton;
            if (deleteButton != null)
            {
                deleteButton.Click += new EventHandler(DeleteButton_Click);
            }

            bookmarkUsersDiv = this.FindControl("BookmarkUsersDiv") as HtmlContainerControl;
            bookmarkUsersRepeater = this.FindControl("BookmarkUsersRepeater") as Repeater;
            // The three repeaters are wired without null checks, so the skin must contain all of
            // them.
            bookmarkUsersRepeater.ItemDataBound += new RepeaterItemEventHandler(bookmarkUsersRepeater_ItemDataBound);
            backersDiv = this.FindControl("BackersDiv") as HtmlContainerControl;
            backersRepeater = this.FindControl("BackersRepeater") as Repeater;
            backersRepeater.ItemDataBound += new RepeaterItemEventHandler(backersRepeater_ItemDataBound);
            commentsRepeater = this.FindControl("CommentsRepeater") as Repeater;
            commentsRepeater.ItemDataBound += new RepeaterItemEventHandler(commentsRepeater_ItemDataBound);

            comment = this.FindControl("Comment") as TextBox;
            saveCommentButton = this.FindControl("SaveCommentButton") as LinkButton;
            if (saveCommentButton != null)
            {
                saveCommentButton.Click += new EventHandler(SaveCommentButton_Click);
            }
        }

        private void Bind()
        { 
            if (BookmarkID > 0)
            {
                Bookmark bookmark = Components.Bookmarks.GetBookmark(BookmarkID, true);
                if (bookmark == null)
                    return;

                #region 网摘投票信息

                // Fetches up to 500 of the user's most recent votes in one unpaged set, newest
                // first, for the voted check below.
                if (!wlContext.User.IsAnonymous)
                {
                    BookmarkVoteQuery voteQuery = new BookmarkVoteQuery();
                    voteQuery.UserID = wlContext.User.UserID;
                    voteQuery.SortBy = SortBookmarkVotesBy.VoteDate;
                    voteQuery.SortOrder = SortOrder.Descending;
                    voteQuery.PageSize = 500;
                    voteQuery.IgnorePaging = true;

                    this.userVotes = Components.Bookmarks.GetBookmarkVotes(voteQuery);
                }

                if (backerCount != null)
                    backerCount.Text = string.Format("<span class='label3'>{0}</span><br/><span class='noteMessage'>人支持</span>", bookmark.BackerCount);

                if (voteButton != null)
                {
                    if (wlContext.User.IsAnonymous)
                    {
                        voteButton.Enabled = false;
                        voteButton.ToolTip = "只有登录以后才能进行投票";
                    }
                    else
                    {
                        // If any fetched vote is for this bookmark, the vote button is hidden and
                        // the already-voted block is shown; otherwise the button stays visible.
                        foreach (BookmarkVote vote in userVotes.Records)
                        {
                            if (vote.BookmarkID == bookmark.BookmarkID)
                            {
                                voteButton.Visible = false;
                                isVotedDiv.Visible = true;
                                break;
                            }
                        }
                    }
                }

                #endregion

                #region 评论

                if (wlContext.User.IsAnonymous)
                {
                    // Anonymous users get a one-row, disabled comment box, and the save button is
                    // disabled with a fixed caption.
                    if (comment != null)
                    {
                        comment.Rows = 1;
                        comment.Enabled = false;
                    }

                    if (saveCommentButton != null)
                    {
                        saveCommentButton.Text = "只有登录后才能发表评论";
                        saveCommentButton.Enabled = false;
                    }
                }
                else
                {
                    if (saveCommentButton != null)
                    {
                        saveCommentButton.Enabled = true;
                    }
                }

                #endregion
                
                #region 累加浏览次数

                // Views are counted only on a non-postback request, so button clicks on the page
                // do not add to the count.
                if (!Page.IsPostBack)
                    Views.AddWebCount(ViewObject.Bookmark, bookmark.BookmarkID);

                #endregion
            }

            // The switch runs even when BookmarkID is not positive, so the chosen list is queried
            // with the ID -1.
            switch (ShowMode)
            {
                case BookmarkShowMode.Comments:

                    // All comments are returned, oldest first, with paging ignored.
                    BookmarkCommentQuery commentQuery = new BookmarkCommentQuery();
                    commentQuery.BookmarkID = BookmarkID;
                    commentQuery.SortOrder = SortOrder.Ascending;
                    commentQuery.IgnorePaging = true;

                    commentsRepeater.DataSource = Components.Bookmarks.GetBookmarkComments(commentQuery).Records;
                    commentsRepeater.DataBind();

                    break;
                // Only the BookmarkUsers and Backers modes set the two blocks' visibility; the
                // Comments mode leaves them as the template has them.
                case BookmarkShowMode.BookmarkUsers:

                    bookmarkUsersDiv.Visible = true;
                    backersDiv.Visible = false;

                    UserBookmarkQuery userBookmarkQuery = new UserBookmarkQuery();
                    userBookmarkQuery.BookmarkID = BookmarkID;
                    // Only public saves are listed, with their tags, up to 100 rows in one unpaged
                    // set.
                    userBookmarkQuery.PrivateType = PrivateType.Public;
                    userBookmarkQuery.IncludeTags = true;
                    userBookmarkQuery.PageSize = 100;
                    userBookmarkQuery.IgnorePaging = true;

                    PagingDataSet<UserBookmark> userBookmarks = Components.Bookmarks.GetUserBookmarks(userBookmarkQuery);
                    bookmarkUsersRepeater.DataSource = userBookmarks.Records;
                    bookmarkUsersRepeater.DataBind();



                    break;
                case BookmarkShowMode.Backers:

                    bookmarkUsersDiv.Visible = false;
                    backersDiv.Visible = true;

                    BookmarkVoteQuery query = new BookmarkVoteQuery();
                    query.BookmarkID = BookmarkID;
                    // Only backer votes are listed, up to 1000 rows in one unpaged set.
                    query.VoteType = VoteType.Backer;
                    query.PageSize = 1000;
                    query.IgnorePaging = true;

                    bookmarkBackers = Components.Bookmarks.GetBookmarkVotes(query);
                    backersRepeater.DataSource = bookmarkBackers.Records;
                    backersRepeater.DataBind();



                    break;
            }

        }

		private void commentsRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				BookmarkComment comment = (BookmarkComment)e.Item.DataItem;

				if (comment != null)
				{
					//绑定用户名
					HyperLink UserName = e.Item.FindControl("Author") as HyperLink;
					if (UserName != null)
					{
						UserName.CssClass = "noteMessage";
						UserName.Text = HttpUtility.HtmlEncode(comment.Author);
						UserName.NavigateUrl = UserUrls.Instance().UserChannelHome(comment.UserID, UserDomainMenuType.IndexHome);
                        UserName.Attributes["target"] = "_blank";
					}

					Literal CreateDate = e.Item.FindControl("CreateDate") as Literal;
					if (CreateDate != null)
						CreateDate.Text = string.Format("<span class='noteMessage'>在 {0} 发布</span>", Formatter.FormatFriendlyDate(comment.CreateDate));

					Literal commentLiteral = e.Item.FindControl("Comment") as Literal;
					if (commentLiteral != null)
                        commentLiteral.Text = HttpUtility.HtmlEncode(comment.Comment);

					//管理员可以看到删除按钮
                    if (wlContext.User.IsBookmarkAdministrator)
					{
						LinkButton DeleteButton = e.Item.FindControl("DeleteButton") as LinkButton;
						if (DeleteButton != null)
						{
							DeleteButton.Visible = true;
							DeleteButton.CommandArgument = comment.CommentID.ToString();
						}
					}

                    UserAvatar avatar = e.Item.FindControl("Avatar") as UserAvatar;
                    if (avatar != null)
                    {
                        // Each row loads its commenter's user record separately to feed the
                        // avatar.
                        avatar.User = Users.GetUser(comment.UserID, false);
                    }
				}

			}
		}

        private void bookmarkUsersRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                UserBookmark userBookmark = (UserBookmark)e.Item.DataItem;

                if (userBookmark != null)
                {
                    HyperLink userName = e.Item.FindControl("BookmarkUser") as HyperLink;
                    if (userName != null)
                    {
                        userName.Attributes["target"] = "_blank";
                        userName.Text = HttpUtility.HtmlEncode(userBookmark.Author);
                        userName.NavigateUrl = UserUrls.Instance().UserChannelHome(userBookmark.UserID, UserDomainMenuType.Bookmarks);
                    }

                    Literal createDate = e.Item.FindControl("CreateDate") as Literal;
                    if (createDate != null)
                        createDate.Text = Formatter.FormatFriendlyDate(userBookmark.CreateDate);

                    Literal Tags = e.Item.FindControl("Tags") as Literal;
                    if (Tags != null && userBookmark.Tags != null && userBookmark.Tags.Count > 0)
                    {
                        foreach (UserTag userTag in userBookmark.Tags)
                        {
                            // Each tag links to the channel-wide tag listing, and its tooltip
                            // shows the tag's ItemCountOfSite.
                            Tags.Text += string.Format("<a href='{0}' title='该用户在此标签下还有{1}篇文章'>{2}</a>&nbsp;&nbsp;", HttpUtility.HtmlAttributeEncode(ChannelUrls.Instance().ListBookmarksByTag(userTag.TagName)), userTag.ItemCountOfSite, HttpUtility.HtmlEncode(userTag.TagName));
                        }
                    }

                    Literal saveControl = e.Item.FindControl("SaveControl") as Literal;
                    if (saveControl != null)
                    {
                        // The caption depends only on whether this user's save has any tags.
                        if (userBookmark.Tags != null && userBookmark.Tags.Count > 0)
                        {
                            saveControl.Text = "收藏到";
                        }
                        else
                        {
                            saveControl.Text = "收藏";
                        }
                    }

                    UserAvatar avatar = e.Item.FindControl("Avatar") as UserAvatar;
                    if (avatar != null)
                    {
                        avatar.User = Users.GetUser(userBookmark.UserID, false);
                    }
                }

            }
        }

        private void backersRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                BookmarkVote bookmarkVote = (BookmarkVote)e.Item.DataItem;

                if (bookmarkVote != null)
                {
                    HyperLink backerName = e.Item.FindControl("Backer") as HyperLink;
                    if (backerName != null)
                    {
                        showedBackers++;

                        backerName.Text = HttpUtility.HtmlEncode(bookmarkVote.Author);
                        backerName.Attributes["target"] = "_blank";
                        backerName.NavigateUrl = UserUrls.Instance().UserChannelHome(bookmarkVote.UserID, UserDomainMenuType.IndexHome);

                        UserAvatar avatar = e.Item.FindControl("Avatar") as UserAvatar;
                        if (avatar != null)
                        {
                            avatar.User = Users.GetUser(bookmarkVote.UserID, false);
                        }
                    }
                }
            }
        }

        private void VoteButton_Click(object sender, EventArgs e)
        {
            // Anonymous clicks are ignored. A signed-in click records a backer vote under the
            // user's display name.
            if (!wlContext.User.IsAnonymous)
            {
                BookmarkVote vote = new BookmarkVote();
                vote.UserID = wlContext.User.UserID;
                vote.Author = wlContext.User.DisplayName;
                vote.BookmarkID = BookmarkID;
                vote.IsBacker = true;

                Components.Bookmarks.Vote(vote);

                // Redirecting to the same URL reloads the page as a fresh GET, so the new count
                // and the hidden vote button show.
                this.Page.Response.Redirect(wlContext.RawUrl, true);
            }
        }

        private void SaveCommentButton_Click(object sender, EventArgs e)
        {
            // Anonymous users and empty or whitespace-only text are ignored, and the stored
            // comment is the trimmed text.
            if (wlContext.User.IsAnonymous || comment.Text.Trim().Length == 0)
                return;
            BookmarkComment newComment = new BookmarkComment();
            newComment.BookmarkID = BookmarkID;
            newComment.UserID = wlContext.User.UserID;
            newComment.Author = wlContext.User.DisplayName;
            newComment.Comment = comment.Text.Trim();

            Components.Bookmarks.CreateComment(newComment);

            // The redirect reloads the page, so the new comment appears in the list and the text
            // box is cleared.
            this.Page.Response.Redirect(wlContext.RawUrl, true);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Only bookmark administrators can delete. The whole bookmark is removed, and the
            // browser is sent to the bookmark home page because this page's bookmark no longer
            // exists.
            if (wlContext.User.IsBookmarkAdministrator)
            {
                Components.Bookmarks.DeleteBookmark(BookmarkID);
                this.Context.Response.Redirect(ChannelUrls.Instance().BookmarkHome(), true);
            }
        }

        /// <summary>
        /// The property is public so a host can set it, but a positive BookmarkID in the query
        /// string overrides it in OnLoad.
        /// </summary>
        public int BookmarkID
        {
            get
            {
                return bookmarkID;
            }
            set
            {
                bookmarkID = value;
            }
        }

        /// <summary>
        /// A host can set this too; a positive ShowMode in the query string overrides it in OnLoad
        /// before Bind reads it.
        /// </summary>
        public BookmarkShowMode ShowMode
        {
            get
            {
                return _showMode;
            }
            set
            {
                _showMode = value;
            }
        }
	}


}
