/*
 * A comment on a bookmark as Bookmarks.GetBookmarkComments reads it and Bookmarks.CreateComment
 * writes it; the database sets CreateDate.
 */
using System;

namespace SpaceBuilder.Bookmarks.Components
{
    public class BookmarkComment
    {
        public int CommentID { get; set; }

        public int BookmarkID { get; set; }

        public int UserID { get; set; }

        public string Author { get; set; }

        public string Comment { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
