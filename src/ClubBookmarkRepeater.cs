/*
 * Shows the bookmarks commended to one club as a repeater. OnInit captures the request context,
 * turns view state off and hooks the item handler, and OnLoad calls Bind on every request. Bind
 * works out the club, from the context's club domain name when CurrentClub was not set, and
 * queries the commended bookmark posts with the sort settings. It then binds them or hides the
 * control. ItemDataBound looks up each post's bookmark to fill the title, author and date
 * controls, and points the footer's More link at the club's bookmark home.
 */
#region Using Libraries

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SpaceBuilder.Bookmarks.Components;
using SpaceBuilder.Clubs.Components;
using SpaceBuilder.Components;
using SpaceBuilder.Posts.Components;
using SpaceBuilder.Utils;
using MiroVel.Data;
using MiroVel.Data.Utils;
using MiroVel.Utils;
using MiroVel.Web.UI;

#endregion


namespace SpaceBuilder.Bookmarks.Controls
{
    public class ClubBookmarkRepeater : Repeater
    {
        #region Private Variables

        /// <summary>
        /// Set in OnInit and read by Bind, so Bind must not run before OnInit.
        /// </summary>
        SBContext sbContext;
        Club currentClub = null;
        /// <summary>
        /// Length passed to StringUtils.Trim for each title shown; the default is 6.
        /// </summary>
        int displayLength = 6;
        /// <summary>
        /// When true, only the current user's commendations are queried, and anonymous users get a
        /// hidden control.
        /// </summary>
        bool onlyShowMyBookmarks = false;
        /// <summary>
        /// Result of the last Bind; null until Bind reaches the query, and exposed through
        /// Entities.
        /// </summary>
        PagingDataSet<CommendedPost> pds;
        
        #endregion

        #region Public Properties
        /// <summary>
        /// 分享列表
        /// </summary>
        public PagingDataSet<CommendedPost> Entities
        {
            get 
            {
                return pds;
            }
        }
        public Club CurrentClub
        {
            set { currentClub = value; }
            get { return currentClub; }
        }

        public int DisplayLength
        {
            set { displayLength = value; }
            get { return displayLength; }
        }

        public bool OnlyShowMyBookmarks
        {
            set { onlyShowMyBookmarks = value; }
            get { return onlyShowMyBookmarks; }
        }

        /// <summary>
        /// Kept in ViewState, but OnInit turns view state off, so a value set here lasts only for
        /// the current request and must be set again each time. Bind uses it as the query's
        /// PageSize; the default is 10.
        /// </summary>
        public int DisplayItemCount
        {
            set { ViewState["DisplayItemCount"] = value; }
            get
            {
                int displayItemCount = 10;
                if (ViewState["DisplayItemCount"] != null)
                    displayItemCount = (int)ViewState["DisplayItemCount"];

                return displayItemCount;
            }
        }

        /// <summary>
        /// Also held in ViewState for this request only; defaults to LastReplyDate, descending per
        /// SortOrder below.
        /// </summary>
        public SortThreadsBy SortBy
        {
            set { ViewState["SortBy"] = value; }
            get
            {
                SortThreadsBy sortBy = SortThreadsBy.LastReplyDate;
                if (ViewState["SortBy"] != null)
                    sortBy = (SortThreadsBy)ViewState["SortBy"];

                return sortBy;
            }
        }

        public SortOrder SortOrder
        {
            set { ViewState["SortOrder"] = value; }
            get
            {
                SortOrder sortOrder = SortOrder.Descending;
                if (ViewState["SortOrder"] != null)
                    sortOrder = (SortOrder)ViewState["SortOrder"];

                return sortOrder;
            }
        } 
        #endregion

        #region Events

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            sbContext = SBContext.Current;

            // Bind queries and rebinds on every load, so there is nothing to carry across
            // postbacks.
            EnableViewState = false;
            ItemDataBound += new RepeaterItemEventHandler(ClubBookmarkRepeater_ItemDataBound);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Bind();
        }

        #endregion

        #region Private Methods

        public void Bind()
        {
            // Falls back to the club named by the context's domain when no club was assigned.
            if (CurrentClub == null) CurrentClub = Clubs.Components.Clubs.GetClub(sbContext.ClubDomainName);
            // With no club, it returns without binding and the control stays visible but empty.
            if (CurrentClub == null) return;

            // An anonymous user has no user ID to filter by, so the whole control is hidden.
            if (onlyShowMyBookmarks && sbContext.User.IsAnonymous) {
                Visible = false;
                return;
            }

            CommendedPostQuery cpq = new CommendedPostQuery();
            cpq.ApplicationType = ApplicationType.Bookmark;
            if (onlyShowMyBookmarks) 
                cpq.CommenderUserID = sbContext.User.UserID;

            cpq.SortBy = SortBy;
            cpq.SortOrder = SortOrder;
            cpq.ClubID = CurrentClub.ClubID;
            // No page index is set: paging is ignored and DisplayItemCount goes in as PageSize.
            cpq.IgnorePaging = true;
            cpq.PageSize = DisplayItemCount;

            pds = SpaceBuilder.Clubs.Components.CommendedPosts.GetCommendedPosts(cpq);
            // Hiding on a null or empty result also suppresses the header and footer templates.
            if (pds != null && pds.Records.Count > 0)
            {
                DataSource = pds.Records;
                DataBind();
            }
            else
                Visible = false;
        }

        void ClubBookmarkRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            #region 分享列表
            // Header, footer and separator items are skipped here; the footer is handled below.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                CommendedPost commendedPost = e.Item.DataItem as CommendedPost;
                if (commendedPost != null)
                {
                    // The commended post's PostID is used to look up the bookmark. If none is
                    // found, the title, author and date controls keep their template state, but
                    // CommendedDate is still filled.
                    Bookmark bookmark = Bookmarks.Components.Bookmarks.GetBookmark(commendedPost.PostID, false, true);
                    if (bookmark != null)
                    {
                        HyperLink Title = e.Item.FindControl("Title") as HyperLink;
                        if (Title != null)
                        {
                            // The title is trimmed by DisplayLength and then HTML-encoded so
                            // markup in it shows as text. The full title goes into the tooltip.
                            Title.Text = HttpUtility.HtmlEncode(StringUtils.Trim(bookmark.Title, DisplayLength));
                            Title.ToolTip = bookmark.Title;
                            Title.NavigateUrl = ChannelUrls.Instance().ShowBookmark(bookmark.BookmarkID);
                            Title.Attributes["target"] = "_blank";
                        }

                        HyperLink Author = e.Item.FindControl("Author") as HyperLink;
                        if (Author != null)
                        {
                            Author.CssClass = "noteMessage";
                            Author.Text = HttpUtility.HtmlEncode(bookmark.Author);
                            Author.NavigateUrl = UserUrls.Instance().UserChannelHome(bookmark.UserID, UserDomainMenuType.BlogHome);
                            Author.Attributes["target"] = "_blank";
                        }

                        Literal CreateDate = e.Item.FindControl("CreateDate") as Literal;
                        if (CreateDate != null) CreateDate.Text = SpaceBuilder.Utils.Formatter.FormatFriendlyDate(bookmark.CreateDate);
                    }

                    Literal CommendedDate = e.Item.FindControl("CommendedDate") as Literal;
                    if (CommendedDate != null)
                    {
                        CommendedDate.Text = Formatter.FormatDate(commendedPost.CommendedDate);
                    }

                }
            }
            #endregion

            #region 更多
            // CurrentClub is non-null here, because DataBind only runs after Bind has passed its
            // null check.
            if (e.Item.ItemType == ListItemType.Footer)
            {
                HyperLink More = e.Item.FindControl("More") as HyperLink;
                if (More != null)
                {
                    More.NavigateUrl = Clubs.Components.ClubUrls.Instance().BookmarkHome(CurrentClub.DomainName);
                }
            }
            #endregion
        }
        #endregion
    }
}
