/*
 * Holds one user's save as Bookmarks.ReadUserBookmark fills it, tied to the shared bookmark by
 * BookmarkID.
 */
using System;
using System.Collections.Generic;
using SpaceBuilder.Components;

namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>One user's save of a bookmark, with his own description of it.</summary>
    public class UserBookmark
    {
        /// <summary>
        /// Filled by the Bookmark getter on first read.
        /// </summary>
        private Bookmark bookmark;

        public int UserBookmarkID { get; set; }

        public int BookmarkID { get; set; }

        /// <summary>The bookmark saved, read when first asked for.</summary>
        public Bookmark Bookmark
        {
            // A null result isn't kept, so while no bookmark has this ID, every read queries
            // again.
            get
            {
                if (bookmark == null)
                    bookmark = Bookmarks.GetBookmark(BookmarkID, false);
                return bookmark;
            }
        }

        public int UserID { get; set; }

        public string Author { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Read from the joined bookmark, since a save stores no URL of its own.
        /// </summary>
        public string BookmarkUrl { get; set; }

        public string Brief { get; set; }

        public string Thumbnail { get; set; }

        public string Comment { get; set; }

        public bool IsPrivate { get; set; }

        public int Rate { get; set; }

        public BookmarkCategory Category { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Null unless the list was asked for tags.
        /// </summary>
        public IList<UserTag> Tags { get; set; }
    }
}
