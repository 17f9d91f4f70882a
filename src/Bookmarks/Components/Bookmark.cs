using System;
using System.Collections.Generic;
using SpaceBuilder.Components;

namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>One URL on the site, as its first saver described it, with the counts of what users did with it.</summary>
    public class Bookmark
    {
        public int BookmarkID { get; set; }

        public string BookmarkUrl { get; set; }

        public string Title { get; set; }

        public string Brief { get; set; }

        public string Thumbnail { get; set; }

        public BookmarkCategory Category { get; set; }

        /// <summary>The first saver.</summary>
        public int UserID { get; set; }

        public string Author { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>True when every user who saved it saved it privately.</summary>
        public bool IsPrivate { get; set; }

        public IList<UserTag> Tags { get; set; }

        public int BackerCount { get; set; }

        public int UserCount { get; set; }

        public int CommentCount { get; set; }

        public int HitTimes { get; set; }

        public int DayHitTimes { get; set; }

        public int WeekHitTimes { get; set; }
    }
}
