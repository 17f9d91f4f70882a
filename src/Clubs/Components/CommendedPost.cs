/*
 * Describes a post recommended to a club as GetCommendedPosts reads it, and the query that chooses
 * the club, the kind of post, tag, recommender and page.
 */
using System;
using SpaceBuilder.Components;
using SpaceBuilder.Posts.Components;

namespace SpaceBuilder.Clubs.Components
{
    /// <summary>A post (such as a bookmark) that a member recommended to a club.</summary>
    public class CommendedPost
    {
        /// <summary>
        /// For a bookmark this is its BookmarkID, which DeleteBookmark removes along with the
        /// bookmark.
        /// </summary>
        public int PostID { get; set; }

        /// <summary>The author of the post.</summary>
        public string Author { get; set; }

        /// <summary>
        /// The member who recommended it, as distinct from the post's Author.
        /// </summary>
        public int CommenderUserID { get; set; }

        public string Commender { get; set; }

        public DateTime CommendedDate { get; set; }
    }

    public class CommendedPostQuery
    {
        public CommendedPostQuery()
        {
            SortOrder = SortOrder.Descending;
            PageSize = 20;
        }

        /// <summary>
        /// ClubID and ApplicationType are always conditions; TagID and CommenderUserID only when
        /// above 0.
        /// </summary>
        public int ClubID { get; set; }

        public ApplicationType ApplicationType { get; set; }

        public int TagID { get; set; }

        public int CommenderUserID { get; set; }

        public bool IncludeTags { get; set; }

        public SortThreadsBy SortBy { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public bool IgnorePaging { get; set; }
    }
}
