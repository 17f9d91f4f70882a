/*
 * Renders one bookmark's detail page from a skin file and handles the page's vote, comment, delete
 * and paging actions. OnInit picks the skin, and AttachChildControls finds the skin's controls and
 * wires their events. OnLoad then reads BookmarkID and ShowMode from the query string and calls
 * Bind, which fills the controls according to the current user's role and then calls BindComments
 * for one page of comments. Postback handlers run after Load, so they act on state that Bind has
 * already set, and those that change data redirect to reload the page.
 */
namespace SpaceBuilder.Bookmarks.Controls
{
	using System;
	using System.Web;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI;

	using MiroVel.Data.Utils;
    using MiroVel.Utils;

    using SpaceBuilder.Bookmarks.Components;
    using SpaceBuilder.Components;
    using SpaceBuilder.Controls;
    using SpaceBuilder.Controls.BaseClasses;
    using SpaceBuilder.Controls.Utils;
    using SpaceBuilder.Configuration;
	
	public class ShowBookmark : TemplatedWebControl
	{
		#region Private Fields

        /// <summary>
        /// Defaults to -1, meaning no bookmark; Bind loads a bookmark only when this is positive,
        /// so the query string or a caller must set it.
        /// </summary>
        private int bookmarkID = -1;
        /// <summary>
        /// Overridden in OnLoad only by a positive ShowMode query value, which is cast straight to
        /// the enum.
        /// </summary>
        private BookmarkShowMode _showMode = BookmarkShowMode.Comments;
        /// <summary>
        /// Used both as the comment query's page size and as the pager's page size, so the two stay
        /// in step.
        /// </summary>
        private int displayItemCount = 3;
        private SBContext wlContext;
		/// <summary>
		/// Holds the signed-in user's votes, loaded in Bind; it stays null for anonymous users, and
		/// the vote check reads it only on the signed-in branch.
		/// </summary>
		private PagingDataSet<BookmarkVote> userVotes;
		private HtmlControl commentsLi;
		private HyperLink commentsButton;
		private HtmlControl usersLi;
		private HyperLink usersButton;
		private HtmlControl backersLi;
		private HyperLink backersButton;
		private HyperLink backerCount;
		private LinkButton voteButton;
		private Literal isVoted;
		private HtmlContainerControl isVotedDiv;
		private HyperLink title;
		private HyperLink author;
		private Literal createDate;
		private HyperLink copyButton;
		private Image thumbnail;
		private Literal brief;
		private HyperLink category;
		private Literal tags;
		private HyperLink bookmarkUrl;
		private Literal hitTimes;
		private Literal dayHitTimes;
		private Literal bookmarkTitle;
		private Literal maxLengthPerReply;
		private ModalLink updateButton;
		private LinkButton deleteButton;
		private ModalLink commendButton;
		private ModalLink commendToMyClubButton;
		private HtmlContainerControl commentsDiv;

		private Repeater commentsRepeater;
		private TextBox comment;
		private LinkButton saveCommentButton;
		private HtmlAnchor commentsAnchor;
		private HtmlAnchor usersAnchor;
		private HtmlAnchor backersAnchor;
		private PostBackPager pager;
		private StatusMessage bookMarkStatusMessage;
		private HtmlGenericControl showBookMarkBlock;


        /// <summary>
        /// Looked up in AttachChildControls but not otherwise read in the code shown.
        /// </summary>
        private HtmlContainerControl commentLi, saveLi, supportLi;		
        #endregion
		
		#region Public Properties

        public int BookmarkID
        {
            get { return bookmarkID; }
            set { bookmarkID = value; }
        }

        public BookmarkShowMode ShowMode
        {
            get { return _showMode; }
            set { _showMode = value; }
        }

        public int DisplayItemCount
        {
            get { return displayItemCount; }
            set { displayItemCount = value; }
        }

        #endregion
		
		#region Overridden Methods

        protected override void OnInit(EventArgs e)
        {
            // The skin file must be chosen before base.OnInit runs, because the templated base
            // class loads the skin from ExternalSkinFileName.
            if (SkinName == null)
                ExternalSkinFileName = "Bookmarks/Skin-ShowBookmark.ascx";
            else
                ExternalSkinFileName = SkinName;

            wlContext = SBContext.Current;
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Forces AttachChildControls to run first, so the fields are set before Bind uses
            // them.
            EnsureChildControls();

            // A missing or non-positive value leaves the property as set by markup or a caller, so
            // a query value of 0 cannot clear it.
            if (wlContext.GetIntFromQueryString("BookmarkID", 0) > 0)
                BookmarkID = wlContext.GetIntFromQueryString("BookmarkID", 0);

			if( wlContext.GetIntFromQueryString( "ShowMode", 0 ) > 0 )
				ShowMode = (BookmarkShowMode)wlContext.GetIntFromQueryString( "ShowMode", 0 );

			// Bind runs on every request, including postbacks, before any click or pager handler
			// fires.
			Bind();
		}

		protected override void AttachChildControls()
		{
			commentsLi = FindControl( "CommentsLi" ) as HtmlControl;
			commentsButton = FindControl( "CommentsButton" ) as HyperLink;
			usersLi = FindControl( "UsersLi" ) as HtmlControl;
			usersButton = FindControl( "UsersButton" ) as HyperLink;
			backersLi = FindControl( "BackersLi" ) as HtmlControl;
			backersButton = FindControl( "BackersButton" ) as HyperLink;
			backerCount = FindControl( "BackerCount" ) as HyperLink;
			voteButton = FindControl( "VoteButton" ) as LinkButton;
            // Several handlers are wired without a null check, so the skin must contain
            // VoteButton, DeleteButton, CommentsRepeater and SaveCommentButton.
            voteButton.Click += new System.EventHandler(VoteButton_Click);

			isVoted = FindControl( "IsVoted" ) as Literal;
			isVotedDiv = FindControl( "IsVotedDiv" ) as HtmlContainerControl;
			title = FindControl( "Title" ) as HyperLink;
			author = FindControl( "Author" ) as HyperLink;
			createDate = FindControl( "CreateDate" ) as Literal;
			copyButton = FindControl( "CopyButton" ) as HyperLink;
			thumbnail = FindControl( "Thumbnail" ) as Image;
			brief = FindControl( "Brief" ) as Literal;
			category = FindControl( "Category" ) as HyperLink;
			tags = FindControl( "Tags" ) as Literal;
			bookmarkUrl = FindControl( "BookmarkUrl" ) as HyperLink;
			maxLengthPerReply = FindControl( "MaxLengthPerReply" ) as Literal;
			// The hint text shows the configured per-reply limit; the same limit is applied as the
			// textbox MaxLength in Bind and checked again on save.
			if( maxLengthPerReply != null )
			{
				maxLengthPerReply.Text = string.Format
					(
                        "请您将字数限制在 {0} 以内"
					, UserDomainConfiguration.Instance().MaxLengthPerReply
					);
			}

			hitTimes = FindControl( "HitTimes" ) as Literal;
			dayHitTimes = FindControl( "DayHitTimes" ) as Literal;
			commendToMyClubButton = FindControl("CommendToMyClubButton") as ModalLink;
			updateButton = FindControl( "UpdateButton" ) as ModalLink;
			commendButton = FindControl( "CommendButton" ) as ModalLink;
			deleteButton = FindControl( "DeleteButton" ) as LinkButton;
			deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			commentsDiv = FindControl( "CommentsDiv" ) as HtmlContainerControl;
			commentsRepeater = FindControl( "CommentsRepeater" ) as Repeater;
            commentsRepeater.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(commentsRepeater_ItemDataBound);
            commentsRepeater.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.CommentsRepeater_ItemCommand);
			comment = FindControl( "Comment" ) as TextBox;
			saveCommentButton = FindControl( "SaveCommentButton" ) as LinkButton;
            saveCommentButton.Click += new System.EventHandler(this.SaveCommentButton_Click);
			// These look up the same IDs as the HyperLink fields above but cast to HtmlAnchor, so
			// at most one of each pair is non-null for a given skin control.
			commentsAnchor = FindControl( "CommentsButton" ) as HtmlAnchor;
			usersAnchor = FindControl( "UsersButton" ) as HtmlAnchor;
			backersAnchor = FindControl( "BackersButton" ) as HtmlAnchor;
			bookmarkTitle = FindControl( "BookmarkTitle" ) as Literal;

			commentLi = FindControl( "CommentLi" ) as HtmlContainerControl;
			saveLi = FindControl( "SaveLi" ) as HtmlContainerControl;
			supportLi = FindControl( "SupportLi" ) as HtmlContainerControl;

			pager = FindControl( "Pager" ) as PostBackPager;
			if( pager != null )
			{
				// A page change first goes through the full Bind in OnLoad using the old index,
				// and then this handler binds the comments again with the new index.
				pager.PageIndexChanged += new PagerEventHandler(pager_PageIndexChanged);
			}

			bookMarkStatusMessage = FindControl("BookMarkStatusMessage") as StatusMessage;
			showBookMarkBlock = FindControl( "showBookMarkBlock" ) as HtmlGenericControl;
		}

		private void pager_PageIndexChanged(object sender, PagerEventArgs e)
		{
			BindComments();
		}

		#endregion
		
		#region Private Methods
		
		private void Bind()
		{
			// Sets a generic site title first; if a bookmark is found, a second AddTitle call
			// below adds one that includes the bookmark's title.
			Header.AddTitle(Globals.SiteName + " :: 网摘", Context);

			if( BookmarkID > 0 )
			{
				Bookmark bookmark = Bookmarks.GetBookmark( BookmarkID, true );
				// A private bookmark is shown only when the viewer's display name equals its
				// Author, compared case-sensitively; everyone else gets the status message, the
				// main block is hidden, and the comments are not bound.
				if( bookmark != null && bookmark.IsPrivate && !bookmark.Author.Equals(wlContext.User.DisplayName,StringComparison.CurrentCulture) )
				{
					bookMarkStatusMessage.Visible = true;
					bookMarkStatusMessage.Text = "对不起，该网摘已被所有户主设置为私有。";
					showBookMarkBlock.Visible = false;
					return;
				}

				if( bookmark != null )
				{
					//投票
					if( !wlContext.User.IsAnonymous )
					{
						BookmarkVoteQuery query = new BookmarkVoteQuery();
						query.UserID = wlContext.User.UserID;
						query.SortBy = SortBookmarkVotesBy.VoteDate;
						query.SortOrder = SortOrder.Descending;
						// IgnorePaging is set, so the query is meant to return the user's votes as
						// a whole rather than one page of them.
						query.PageSize = 500;
						query.IgnorePaging = true;
						userVotes = Bookmarks.GetBookmarkVotes( query );
					}

					//评论
					if( comment != null )
					{
						// Anonymous users get a disabled one-row box and a disabled button whose
						// text asks them to sign in.
						if( wlContext.User.IsAnonymous )
						{
							comment.Rows = 1;
							comment.Enabled = false;
							saveCommentButton.Text = "只有登录后才能发表评论";
							saveCommentButton.Enabled = false;
						}
						else
						{
							saveCommentButton.Enabled = true;
						}
						
						comment.MaxLength = UserDomainConfiguration.Instance().MaxLengthPerReply;
					}

					//支持者数量
					if( backerCount != null )
					{
						backerCount.Text = string.Format("<span class='label3'>{0}</span><br/><span class='noteMessage'>人支持</span>", bookmark.BackerCount);
						// The backer count links back to this page in Backers mode.
						backerCount.NavigateUrl = ChannelUrls.Instance().ShowBookmark( BookmarkID, (int)BookmarkShowMode.Backers );
					}
                    // The club recommendation link appears only when clubs are enabled in site
                    // configuration; otherwise the control is hidden.
                    if (commendToMyClubButton != null && SBConfiguration.Instance().EnableClub)
                    {
                        commendToMyClubButton.Url = ChannelUrls.Instance().CommendPostToClub(ApplicationType.Bookmark, bookmark.BookmarkID);
                    }
                    else if (commendToMyClubButton != null)
                        commendToMyClubButton.Visible = false;

					//判断是否投票
					if( wlContext.User.IsAnonymous )
					{
						voteButton.Visible = true;
						voteButton.Enabled = false;
						voteButton.ToolTip = "只有登录以后才能进行投票";
					}
					else
					{
						// Scans the user's votes for this bookmark; a match shows the
						// already-voted panel, and the loop stops at the first match.
						foreach( BookmarkVote vote in userVotes.Records )
						{
							if( vote.BookmarkID == bookmark.BookmarkID )
							{
								isVotedDiv.Visible = true;
								break;
							}
						}

						// The vote button is shown only when no match was found; its
						// CommandArgument carries the bookmark ID, though VoteButton_Click reads
						// BookmarkID instead.
						if( !isVotedDiv.Visible )
						{
							voteButton.Visible = true;
							voteButton.CommandArgument = bookmark.BookmarkID.ToString();
						}
					}

					if( usersAnchor != null )
					{
						usersAnchor.Title = string.Format( "共有{0}人收藏", bookmark.UserCount );
						usersAnchor.HRef = ChannelUrls.Instance().BookmarkRelateMessagesForTab( bookmark.BookmarkID, (int)BookmarkShowMode.BookmarkUsers );
					}

					if( backersAnchor != null )
					{
						backersAnchor.Title = string.Format( "共有{0}人支持", bookmark.BackerCount );
						backersAnchor.HRef = ChannelUrls.Instance().BookmarkRelateMessagesForTab( bookmark.BookmarkID, (int)BookmarkShowMode.Backers );
					}

					if( title != null )
					{
						// The visible text is cut to 40 characters and HTML-encoded, while the
						// full title goes in the tooltip; the link goes through the site's
						// redirect URL for this bookmark.
						title.Text = HttpUtility.HtmlEncode( StringUtils.Trim( bookmark.Title, 40 ) );
						title.ToolTip = bookmark.Title;
						title.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect( bookmark.BookmarkID, bookmark.BookmarkUrl );
						title.Attributes["target"] = "_blank";
					}

					if( bookmark.IsPrivate )
					{
						Image privateTypeImage = FindControl( "PrivateTypeImage" ) as Image;
						if( privateTypeImage != null )
						{
							privateTypeImage.ToolTip = "此网摘已经设置为私有，只有收藏者有权限查看";
							privateTypeImage.Visible = true;
						}
					}

					if( bookmarkTitle != null )
					{
						bookmarkTitle.Text = string.Format( "网摘:{0}", HttpUtility.HtmlEncode( bookmark.Title ) );
					}
					// The title is not encoded here, unlike the encoded text shown on the page.
					string pageTitle = string.Format( "{0} - 网摘 - {1}", bookmark.Title, Globals.SiteName );
					Header.AddTitle( pageTitle, Context );

					if( author != null )
					{
						author.CssClass = "noteMessage";
						author.Text = HttpUtility.HtmlEncode( bookmark.Author );
						author.NavigateUrl = UserUrls.Instance().UserChannelHome( bookmark.UserID, UserDomainMenuType.Bookmarks );
						author.Attributes["target"] = "_blank";
					}

					if( createDate != null )createDate.Text = string.Format( "<span class='noteMessage'>于 {0} 首次收藏</span>", Utils.Formatter.FormatFriendlyDate(bookmark.CreateDate) );

					// Copying is offered only to signed-in Registered users who are not the
					// bookmark's owner; the link opens the copy page in a popup window.
					if( !wlContext.User.IsAnonymous && wlContext.User.UserType == UserType.Registered && bookmark.UserID != wlContext.User.UserID )
					{
						if( copyButton != null )
						{
							copyButton.Visible = true;
							copyButton.NavigateUrl = string.Format( "javascript:void(ToMyFavorite=window.open('{0}','favorite','location=no,toolbar=no,scrollbars=auto,width=625,height=650,status=no,resizable=yes'));ToMyFavorite.focus();", WebUtils.FullPath(BookmarkUrls.Instance().CopyBookmark( bookmark.BookmarkID ) ) );
							copyButton.Text = "复制到我的网摘";
						}
					}

					if( brief != null )brief.Text = HttpUtility.HtmlEncode( bookmark.Brief );

					// The thumbnail stays hidden unless the bookmark has a thumbnail value.
					if( thumbnail != null && !ValueHelper.IsNullOrEmpty( bookmark.Thumbnail ) )
					{
						thumbnail.Visible = true;
						thumbnail.ImageUrl = bookmark.Thumbnail;
						thumbnail.Width = 150;
					}

					if( category != null )
					{
						// The category name comes from the wordbook by category number, with an
						// empty string as the fallback.
						category.Text = ValueHelper.SafeWordValue( Wordbook.Instance().BookmarkCategory, (int)bookmark.Category, string.Empty );
						category.NavigateUrl = ChannelUrls.Instance().ListBookmarksByCategory( (int)bookmark.Category );
					}

					if( tags != null && bookmark.Tags != null &&  bookmark.Tags.Count > 0 )
					{
						// Builds one link per tag; the tag name is HTML-encoded and the tag URL
						// attribute-encoded. The title shows the tag's user count and site item
						// count, and the item count also appears in brackets.
						foreach( UserTag userTag in bookmark.Tags )
						{
							tags.Text += string.Format
							(
									"<a href='{0}' title='此标签有{1}人定义，共有{2}个网摘'>{3}<span class='annotation'>({4})</span></a>&nbsp;&nbsp;"
								, HttpUtility.HtmlAttributeEncode( ChannelUrls.Instance().ListBookmarksByTag( userTag.TagName ) )
                                , userTag.UserCount
                                , userTag.ItemCountOfSite
                                , HttpUtility.HtmlEncode( userTag.TagName )
								, userTag.ItemCountOfSite
							);							
						}
					}

					if( bookmarkUrl != null )
					{
						bookmarkUrl.Text = HttpUtility.HtmlEncode( StringUtils.Trim( bookmark.BookmarkUrl, 30 ) );
						bookmarkUrl.ToolTip = bookmark.BookmarkUrl;
						bookmarkUrl.NavigateUrl = ChannelUrls.Instance().BookmarkRedirect( bookmark.BookmarkID, bookmark.BookmarkUrl );
					}

					if( hitTimes != null )hitTimes.Text = string.Format( "累计点击:{0}", bookmark.HitTimes );
					if( dayHitTimes != null )dayHitTimes.Text = string.Format( "今日点击:{0}", bookmark.DayHitTimes );

					// The update, delete and recommend controls are shown only to bookmark
					// administrators; the delete link asks for browser confirmation before posting
					// back.
					if( wlContext.User.IsBookmarkAdministrator )
					{
						if( updateButton != null )
						{
							updateButton.Visible = true;
							updateButton.Text = "更新";
							updateButton.Url = ChannelUrls.Instance().UpdateBookmark( bookmark.BookmarkID );
						}

						if( deleteButton != null )
						{
							deleteButton.Text = "删除";
							deleteButton.Visible = true;
							deleteButton.Attributes["onclick"] = "if ( !confirm('确认要删除该网摘吗？') ) {return false; } ";
						}

						if( commendButton != null )
						{
							commendButton.Visible = true;
							commendButton.Text = "管理员推荐";
							commendButton.Url = GlobalUrls.Instance().CreateCommendedItem( CommendType.Bookmark, bookmark.BookmarkID );
						}
					}
				}

				// Counts a view only on the first GET, so postbacks from voting, commenting or
				// paging are not counted as extra views.
				if( bookmark != null && !Page.IsPostBack )
					Views.AddWebCount( ViewObject.Bookmark, bookmark.BookmarkID );
			}

			// The comments panel is shown and bound even when no bookmark was loaded, provided
			// BookmarkID is set; a private bookmark returns earlier.
			commentsDiv.Visible = true;
            BindComments();
		}

		/// <summary>
		/// Fetches one page of this bookmark's comments, oldest first, and then updates the pager
		/// to match. For example, with DisplayItemCount 3 and 7 comments in total, the pager gets
		/// PageSize 3 and TotalRecords 7, and PageIndex selects which group of 3 is returned.
		/// </summary>
		private void BindComments()
		{
			BookmarkCommentQuery query = new BookmarkCommentQuery();
			query.BookmarkID = BookmarkID;
			query.SortBy = SortBookmarkCommentsBy.CreateDate;
			query.SortOrder = SortOrder.Ascending;
			query.PageSize = DisplayItemCount;
			query.IgnorePaging = false;
			// Without a pager the query keeps its default page index.
			if( pager != null )
			{
				query.PageIndex = pager.PageIndex;
			}
			PagingDataSet<BookmarkComment> comments = Bookmarks.GetBookmarkComments( query );

			commentsRepeater.DataSource = comments.Records;
			commentsRepeater.DataBind();

			if( pager != null )
			{
				pager.PageSize = DisplayItemCount;
				pager.TotalRecords = comments.TotalRecords;
			}
		}

        private void commentsRepeater_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no comment data, so only Item and
            // AlternatingItem rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                BookmarkComment comment = e.Item.DataItem as BookmarkComment;
                if (comment != null)
                {
                    UserAvatar avatar = e.Item.FindControl("Avatar") as UserAvatar;
                    if (avatar != null)
                    {
                        // This looks up a user for each comment row.
                        avatar.User = Users.GetUser(comment.UserID, false);
                    }

                    HyperLink author = e.Item.FindControl("Author") as HyperLink;
                    if (author != null)
                    {
                        author.CssClass = "noteMessage";
                        author.Text = HttpUtility.HtmlEncode(comment.Author);
                        author.NavigateUrl = UserUrls.Instance().UserChannelHome(comment.UserID, UserDomainMenuType.Comments);
                        author.Attributes["target"] = "_blank";
                    }

                    Literal createDate = e.Item.FindControl("CreateDate") as Literal;
                    if (createDate != null) createDate.Text = string.Format("<span class='noteMessage'>在 {0} 发布</span>", Utils.Formatter.FormatFriendlyDate(comment.CreateDate));

                    Literal commentLiteral = e.Item.FindControl("Comment") as Literal;
                    if (commentLiteral != null) commentLiteral.Text = HttpUtility.HtmlEncode(comment.Comment);

                    // Each row's delete button is shown only to administrators and carries the
                    // comment ID, which CommentsRepeater_ItemCommand parses back.
                    if (wlContext.User.IsBookmarkAdministrator)
                    {
                        LinkButton deleteButton = e.Item.FindControl("DeleteButton") as LinkButton;
                        if (deleteButton != null)
                        {
                            deleteButton.Visible = true;
                            deleteButton.CommandArgument = comment.CommentID.ToString();
                        }
                    }
                }
            }
        }

		private void CommentsRepeater_ItemCommand( object source, RepeaterCommandEventArgs e )
		{
			switch( e.CommandName )
			{
				case "Delete":
					// The administrator check is repeated on the server, so only an
					// administrator's postback deletes a comment.
					if( wlContext.User.IsBookmarkAdministrator )
					{
						// Deletes the comment, then redirects to the same URL with the response
						// ended, so the list is rebuilt on a fresh GET.
						Bookmarks.DeleteComment( int.Parse(e.CommandArgument.ToString()), BookmarkID );
						Context.Response.Redirect( wlContext.RawUrl, true );
					}
					break;
			}
		}

		private void VoteButton_Click( object sender, EventArgs e )
		{
			// Anonymous clicks are ignored; the button is disabled for them in Bind anyway.
			if( !wlContext.User.IsAnonymous )
			{
				BookmarkVote vote = new BookmarkVote();
				vote.UserID = wlContext.User.UserID;
				vote.Author = wlContext.User.DisplayName;
				// Uses the BookmarkID read from the query string in OnLoad, which has already run.
				vote.BookmarkID = BookmarkID;
				vote.IsBacker = true;
				Bookmarks.Vote( vote );
				// Redirecting to the same URL reloads the page on a GET, where Bind finds the new
				// vote and shows the already-voted panel.
				Page.Response.Redirect( wlContext.RawUrl, true );
			}
		}

		private void SaveCommentButton_Click( object sender, EventArgs e )
		{
			//发表评论
			if( wlContext.User.IsAnonymous || comment.Text.Trim().Length == 0 || HtmlUtils.StripAllTags( comment.Text, true ).Length > UserDomainConfiguration.Instance().MaxLengthPerReply )
			{
				return;
			}

			BookmarkComment bookmarkComment = new BookmarkComment();
			bookmarkComment.BookmarkID = BookmarkID;
			bookmarkComment.UserID = wlContext.User.UserID;
			bookmarkComment.Author = wlContext.User.DisplayName;
			// The trimmed text is stored as typed, including any markup; the repeater HTML-encodes
			// it when displaying.
			bookmarkComment.Comment = comment.Text.Trim();
			// After saving, the page redirects to the same URL, so a refresh re-sends a GET rather
			// than posting the comment again.
			Bookmarks.CreateComment( bookmarkComment );
			Page.Response.Redirect( wlContext.RawUrl, true );
		}

		private void DeleteButton_Click( object sender, EventArgs e )
		{
			// Only bookmark administrators can delete, matching the button's visibility set in
			// Bind.
			if( wlContext.User.IsBookmarkAdministrator )
			{
				Bookmarks.DeleteBookmark( BookmarkID );
				// After deletion the bookmark page no longer applies, so the user is sent to the
				// bookmarks home page instead of reloading.
				Context.Response.Redirect( ChannelUrls.Instance().BookmarkHome(), true );
			}
		}
		#endregion

	}
}
