/*
 * Carries the filters, sort and paging that the Bookmarks lists read. In the bookmark, save and
 * vote queries, an ID or category left at 0 or an empty TagName adds no condition, while
 * BookmarkCommentQuery's BookmarkID is always applied. Each constructor starts newest first at 20
 * per page.
 */
using SpaceBuilder.Components;

namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>What a page of bookmarks holds; unset filters filter nothing.</summary>
    public class BookmarkQuery
    {
        public BookmarkQuery()
        {
            SortBy = SortBookmarksBy.CreateDate;
            SortOrder = SortOrder.Descending;
            PageSize = 20;
        }

        /// <summary>
        /// 0, the default, is no BookmarkCategory member and lists every category.
        /// </summary>
        public BookmarkCategory Category { get; set; }

        public string TagName { get; set; }

        public PrivateType PrivateType { get; set; }

        public bool IncludeTags { get; set; }

        /// <summary>
        /// GetBookmarks sorts a number outside SortBookmarksBy by BackerCount instead.
        /// </summary>
        public SortBookmarksBy SortBy { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PageSize { get; set; }

        /// <summary>Counted from 0.</summary>
        public int PageIndex { get; set; }
    }

    public class UserBookmarkQuery
    {
        public UserBookmarkQuery()
        {
            SortOrder = SortOrder.Descending;
            PageSize = 20;
        }

        public int UserID { get; set; }

        public int BookmarkID { get; set; }

        public BookmarkCategory Category { get; set; }

        public string TagName { get; set; }

        public PrivateType PrivateType { get; set; }

        public bool IncludeTags { get; set; }

        /// <summary>
        /// Left unset, this is CreateDate, the enum's 0.
        /// </summary>
        public SortUserBookmarksBy SortBy { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public bool IgnorePaging { get; set; }
    }

    public class BookmarkVoteQuery
    {
        public BookmarkVoteQuery()
        {
            SortOrder = SortOrder.Descending;
            PageSize = 20;
        }

        public int UserID { get; set; }

        public int BookmarkID { get; set; }

        /// <summary>
        /// At 0 every vote counts; Backer keeps only votes for the bookmark.
        /// </summary>
        public VoteType VoteType { get; set; }

        public SortBookmarkVotesBy SortBy { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public bool IgnorePaging { get; set; }
    }

    public class BookmarkCommentQuery
    {
        public BookmarkCommentQuery()
        {
            SortOrder = SortOrder.Descending;
            PageSize = 20;
        }

        public int BookmarkID { get; set; }

        public SortBookmarkCommentsBy SortBy { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public bool IgnorePaging { get; set; }
    }

    /// <summary>A search of the search site.</summary>
    public class BookmarkFullTextQuery
    {
        public string Keyword { get; set; }

        /// <summary>
        /// HttpUtility.UrlEncode makes spaces '+' and escapes '&amp;', so the keyword "a b&amp;c"
        /// gives "Keyword=a+b%26c"; a null keyword gives "Keyword=".
        /// </summary>
        public string ConvertToQueryString()
        {
            return "Keyword=" + System.Web.HttpUtility.UrlEncode(Keyword);
        }
    }
}
