/*
 * Reads and writes bookmark data in SQLite tables through DataProvider. Each list builds a FROM
 * clause from the query's filters. It passes that clause to DataProvider.Page with a select list,
 * a sort key and a tie-breaking ID, and turns the rows into objects with a reader. Bookmarks holds
 * one row per URL, described by its first saver, and UserBookmarks holds one row per user save
 * pointing at it, so CreateUserBookmark must find or make the Bookmarks row before the save.
 * Counts are not stored but computed per row by subqueries in SelectBookmarks. Both bookmark
 * deletes clear dependent rows before the rows those depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MiroVel.Data.Utils;
using SpaceBuilder.Components;

namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>
    /// Reads and writes the bookmarks, the users' saves of them, the votes and the comments. Flags
    /// that ask for caching change nothing: there is no cache in this module.
    /// </summary>
    public static class Bookmarks
    {
        /// <summary>
        /// The bookmark's columns and its counts; @p0 is ViewObject.Bookmark. The day and week hits
        /// are the views since the start of today and of this week (Monday).
        /// </summary>
        private const string SelectBookmarks = "SELECT b.BookmarkID, b.BookmarkUrl, b.Title, b.Brief, b.Thumbnail, b.Category, b.UserID, b.Author, b.CreateDate, "
            + "COALESCE((SELECT MIN(u.IsPrivate) FROM UserBookmarks u WHERE u.BookmarkID = b.BookmarkID), 0) AS IsPrivate, "
            + "(SELECT COUNT(*) FROM BookmarkVotes v WHERE v.BookmarkID = b.BookmarkID AND v.IsBacker = 1) AS BackerCount, "
            + "(SELECT COUNT(*) FROM UserBookmarks u WHERE u.BookmarkID = b.BookmarkID) AS UserCount, "
            + "(SELECT COUNT(*) FROM BookmarkComments c WHERE c.BookmarkID = b.BookmarkID) AS CommentCount, "
            + "(SELECT COUNT(*) FROM Views w WHERE w.ViewObject = @p0 AND w.ObjectID = b.BookmarkID) AS HitTimes, "
            + "(SELECT COUNT(*) FROM Views w WHERE w.ViewObject = @p0 AND w.ObjectID = b.BookmarkID AND w.ViewDate >= date('now', 'localtime')) AS DayHitTimes, "
            + "(SELECT COUNT(*) FROM Views w WHERE w.ViewObject = @p0 AND w.ObjectID = b.BookmarkID AND w.ViewDate >= date('now', 'localtime', 'weekday 0', '-6 days')) AS WeekHitTimes";

        /// <summary>
        /// The title, brief, thumbnail, category and privacy come from the save itself, and only
        /// the URL from the joined bookmark. TagWords joins the save's tag names with spaces.
        /// TagWords and the CreateDate alias are the names SortUserBookmarksBy yields as sort keys,
        /// and the alias keeps CreateDate from naming both joined tables' columns.
        /// </summary>
        private const string SelectUserBookmarks = "SELECT u.UserBookmarkID, u.BookmarkID, u.UserID, u.Author, u.Title, b.BookmarkUrl, u.Brief, u.Thumbnail, u.Comment, u.IsPrivate, u.Rate, u.Category, u.CreateDate AS CreateDate, "
            + "(SELECT group_concat(t.TagName, ' ') FROM UserBookmarkTags x JOIN UserTags t ON t.TagID = x.TagID WHERE x.UserBookmarkID = u.UserBookmarkID) AS TagWords";

        #region Bookmarks

        public static Bookmark GetBookmark(int bookmarkID, bool cacheable)
        {
            // ViewObject.Bookmark is @p0 for the count subqueries and the ID is @p1; tags are read
            // in a second call, only when a row came back.
            Bookmark bookmark = DataProvider.QueryOne(SelectBookmarks + " FROM Bookmarks b WHERE b.BookmarkID = @p1", ReadBookmark, (int)ViewObject.Bookmark, bookmarkID);
            if (bookmark != null)
                bookmark.Tags = SpaceBuilder.Components.Tags.GetBookmarkTags(bookmarkID);
            return bookmark;
        }

        public static Bookmark GetBookmark(int bookmarkID, bool cacheable, bool flushCache)
        {
            return GetBookmark(bookmarkID, cacheable);
        }

        /// <summary>
        /// TagName matches a bookmark when any user's save of it carries that tag.
        /// PrivateType.Public keeps it when at least one save is public, so a URL saved publicly by
        /// one user and privately by another is listed. Category tests the bookmark's own category,
        /// the first saver's.
        /// </summary>
        public static PagingDataSet<Bookmark> GetBookmarks(BookmarkQuery query, bool cacheable, bool flushCache)
        {
            List<object> values = new List<object>();
            // This must be the first value, because SelectBookmarks refers to it as @p0; each
            // filter's value is added after it through DataProvider.Param.
            values.Add((int)ViewObject.Bookmark);
            // 1 = 1 lets every filter begin with AND, whichever of them are set.
            string from = "FROM Bookmarks b WHERE 1 = 1";
            if (query.Category > 0)
                from += " AND b.Category = " + DataProvider.Param(values, (int)query.Category);
            if (!string.IsNullOrEmpty(query.TagName))
                from += " AND EXISTS (SELECT 1 FROM UserBookmarks u JOIN UserBookmarkTags x ON x.UserBookmarkID = u.UserBookmarkID JOIN UserTags t ON t.TagID = x.TagID WHERE u.BookmarkID = b.BookmarkID AND t.TagName = " + DataProvider.Param(values, query.TagName) + ")";
            if (query.PrivateType == PrivateType.Public)
                from += " AND EXISTS (SELECT 1 FROM UserBookmarks u WHERE u.BookmarkID = b.BookmarkID AND u.IsPrivate = 0)";

            // Each member names its own column; a number that names none sorts as the list marks it, by backers.
            SortBookmarksBy sortBy = Enum.IsDefined(typeof(SortBookmarksBy), query.SortBy) ? query.SortBy : SortBookmarksBy.BackerCount;
            // The sort name is one of SelectBookmarks' column aliases, and BookmarkID breaks ties;
            // BookmarkQuery has no IgnorePaging, so false stands where the other lists pass it.
            PagingDataSet<Bookmark> bookmarks = DataProvider.Page(SelectBookmarks, from, sortBy.ToString(), "b.BookmarkID", query.SortOrder, query.PageIndex, query.PageSize, false, ReadBookmark, values);
            // Each bookmark on the page costs one more tag query; without IncludeTags, Tags stays
            // null.
            if (query.IncludeTags)
                foreach (Bookmark bookmark in bookmarks.Records)
                    bookmark.Tags = SpaceBuilder.Components.Tags.GetBookmarkTags(bookmark.BookmarkID);
            return bookmarks;
        }

        /// <summary>Removes the bookmark with its saves, their tags, votes, comments, views and recommendations.</summary>
        public static void DeleteBookmark(int bookmarkID)
        {
            // Tags go before the saves because their subquery finds them through UserBookmarks;
            // with the saves gone first, those tag rows would match nothing. @p1 to @p3 keep the
            // shared Views and recommendation tables to bookmark rows only.
            DataProvider.Execute("DELETE FROM UserBookmarkTags WHERE UserBookmarkID IN (SELECT UserBookmarkID FROM UserBookmarks WHERE BookmarkID = @p0); "
                + "DELETE FROM UserBookmarks WHERE BookmarkID = @p0; "
                + "DELETE FROM BookmarkVotes WHERE BookmarkID = @p0; "
                + "DELETE FROM BookmarkComments WHERE BookmarkID = @p0; "
                + "DELETE FROM Views WHERE ViewObject = @p1 AND ObjectID = @p0; "
                + "DELETE FROM CommendedItems WHERE CommendType = @p2 AND ItemID = @p0; "
                + "DELETE FROM CommendedPosts WHERE ApplicationType = @p3 AND PostID = @p0; "
                + "DELETE FROM Bookmarks WHERE BookmarkID = @p0",
                bookmarkID, (int)ViewObject.Bookmark, (int)CommendType.Bookmark, (int)ApplicationType.Bookmark);
        }

        /// <summary>
        /// Reads by SelectBookmarks' aliases, so a select list lacking one throws here; a NULL text
        /// column becomes an empty string through Convert.ToString.
        /// </summary>
        private static Bookmark ReadBookmark(IDataRecord r)
        {
            Bookmark bookmark = new Bookmark();
            bookmark.BookmarkID = Convert.ToInt32(r["BookmarkID"]);
            bookmark.BookmarkUrl = Convert.ToString(r["BookmarkUrl"]);
            bookmark.Title = Convert.ToString(r["Title"]);
            bookmark.Brief = Convert.ToString(r["Brief"]);
            bookmark.Thumbnail = Convert.ToString(r["Thumbnail"]);
            bookmark.Category = (BookmarkCategory)Convert.ToInt32(r["Category"]);
            bookmark.UserID = Convert.ToInt32(r["UserID"]);
            bookmark.Author = Convert.ToString(r["Author"]);
            bookmark.CreateDate = Convert.ToDateTime(r["CreateDate"]);
            // MIN over the saves: saves of 1 and 0 give 0, all 1 give 1, and no saves give NULL,
            // which COALESCE turns into 0.
            bookmark.IsPrivate = Convert.ToBoolean(r["IsPrivate"]);
            bookmark.BackerCount = Convert.ToInt32(r["BackerCount"]);
            bookmark.UserCount = Convert.ToInt32(r["UserCount"]);
            bookmark.CommentCount = Convert.ToInt32(r["CommentCount"]);
            bookmark.HitTimes = Convert.ToInt32(r["HitTimes"]);
            // date('now', 'localtime') is today's date alone, which sorts below every time stamped
            // today.
            bookmark.DayHitTimes = Convert.ToInt32(r["DayHitTimes"]);
            // 'weekday 0' moves to the coming Sunday, or stays on a Sunday, and '-6 days' then
            // lands on that week's Monday: on a Wednesday it moves four days on and ends two days
            // back.
            bookmark.WeekHitTimes = Convert.ToInt32(r["WeekHitTimes"]);
            return bookmark;
        }

        #endregion

        #region Users' bookmarks

        /// <summary>
        /// Lists saves, not bookmarks, so each filter tests the save: u.Category is the saver's own
        /// category, the tag must be on that save, and Public drops private saves. With only
        /// BookmarkID set it lists everyone's saves of one bookmark.
        /// </summary>
        public static PagingDataSet<UserBookmark> GetUserBookmarks(UserBookmarkQuery query)
        {
            // Starts empty, since SelectUserBookmarks has no parameter.
            List<object> values = new List<object>();
            string from = "FROM UserBookmarks u JOIN Bookmarks b ON b.BookmarkID = u.BookmarkID WHERE 1 = 1";
            if (query.UserID > 0)
                from += " AND u.UserID = " + DataProvider.Param(values, query.UserID);
            if (query.BookmarkID > 0)
                from += " AND u.BookmarkID = " + DataProvider.Param(values, query.BookmarkID);
            if (query.Category > 0)
                from += " AND u.Category = " + DataProvider.Param(values, (int)query.Category);
            if (!string.IsNullOrEmpty(query.TagName))
                from += " AND EXISTS (SELECT 1 FROM UserBookmarkTags x JOIN UserTags t ON t.TagID = x.TagID WHERE x.UserBookmarkID = u.UserBookmarkID AND t.TagName = " + DataProvider.Param(values, query.TagName) + ")";
            if (query.PrivateType == PrivateType.Public)
                from += " AND u.IsPrivate = 0";

            PagingDataSet<UserBookmark> userBookmarks = DataProvider.Page(SelectUserBookmarks, from, query.SortBy.ToString(), "u.UserBookmarkID", query.SortOrder, query.PageIndex, query.PageSize, query.IgnorePaging, ReadUserBookmark, values);
            if (query.IncludeTags)
                foreach (UserBookmark userBookmark in userBookmarks.Records)
                    userBookmark.Tags = SpaceBuilder.Components.Tags.GetUserBookmarkTags(userBookmark.UserBookmarkID);
            return userBookmarks;
        }

        public static PagingDataSet<UserBookmark> GetUserBookmarks(UserBookmarkQuery query, bool cacheable, bool flushCache)
        {
            return GetUserBookmarks(query);
        }

        /// <summary>Saves the user's bookmark, making the Bookmark first when its URL is new, and fills UserBookmarkID.</summary>
        public static void CreateUserBookmark(UserBookmark userBookmark)
        {
            // Found by exact URL text. If the row exists, this save's title, brief and category
            // stay on the save and the bookmark keeps its first saver's. Otherwise this user
            // becomes the new row's UserID. Two users saving one URL give one Bookmarks row, two
            // saves and a UserCount of 2.
            object bookmarkID = DataProvider.Scalar("SELECT BookmarkID FROM Bookmarks WHERE BookmarkUrl = @p0", userBookmark.BookmarkUrl);
            userBookmark.BookmarkID = bookmarkID != null ? Convert.ToInt32(bookmarkID)
                : DataProvider.Insert("INSERT INTO Bookmarks (BookmarkUrl, Title, Brief, Thumbnail, Category, UserID, Author, CreateDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, datetime('now', 'localtime'))",
                    userBookmark.BookmarkUrl, userBookmark.Title, userBookmark.Brief, userBookmark.Thumbnail, (int)userBookmark.Category, userBookmark.UserID, userBookmark.Author);
            // BookmarkID must be set first, since the save points to it; the caller's object ends
            // up holding both IDs.
            userBookmark.UserBookmarkID = DataProvider.Insert("INSERT INTO UserBookmarks (BookmarkID, UserID, Author, Title, Brief, Thumbnail, Comment, Rate, Category, IsPrivate, CreateDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, datetime('now', 'localtime'))",
                userBookmark.BookmarkID, userBookmark.UserID, userBookmark.Author, userBookmark.Title, userBookmark.Brief, userBookmark.Thumbnail, userBookmark.Comment, userBookmark.Rate, (int)userBookmark.Category, userBookmark.IsPrivate);
        }

        /// <summary>Removes one of the user's own saves.</summary>
        public static void DeleteUserBookmark(int userID, int userBookmarkID)
        {
            // Both conditions must hold, so another user's save ID deletes nothing. The Bookmarks
            // row stays when its last save goes; it then shows UserCount 0 and IsPrivate false.
            DataProvider.Execute("DELETE FROM UserBookmarkTags WHERE UserBookmarkID IN (SELECT UserBookmarkID FROM UserBookmarks WHERE UserID = @p0 AND UserBookmarkID = @p1); "
                + "DELETE FROM UserBookmarks WHERE UserID = @p0 AND UserBookmarkID = @p1", userID, userBookmarkID);
        }

        public static void DeleteUserBookmark(int userID, int[] userBookmarkIDs)
        {
            foreach (int userBookmarkID in userBookmarkIDs)
                DeleteUserBookmark(userID, userBookmarkID);
        }

        /// <summary>Whether the user already saved that URL.</summary>
        public static bool UrlIsExist(string url, int userID)
        {
            // Compares the stored URL text exactly, as CreateUserBookmark does when it looks for
            // the Bookmarks row.
            return Convert.ToInt32(DataProvider.Scalar("SELECT COUNT(*) FROM UserBookmarks u JOIN Bookmarks b ON b.BookmarkID = u.BookmarkID WHERE b.BookmarkUrl = @p0 AND u.UserID = @p1", url, userID)) > 0;
        }

        /// <summary>
        /// Tags stays null here, and the Bookmark property reads the bookmark only when asked.
        /// </summary>
        private static UserBookmark ReadUserBookmark(IDataRecord r)
        {
            UserBookmark userBookmark = new UserBookmark();
            userBookmark.UserBookmarkID = Convert.ToInt32(r["UserBookmarkID"]);
            userBookmark.BookmarkID = Convert.ToInt32(r["BookmarkID"]);
            userBookmark.UserID = Convert.ToInt32(r["UserID"]);
            userBookmark.Author = Convert.ToString(r["Author"]);
            userBookmark.Title = Convert.ToString(r["Title"]);
            userBookmark.BookmarkUrl = Convert.ToString(r["BookmarkUrl"]);
            userBookmark.Brief = Convert.ToString(r["Brief"]);
            userBookmark.Thumbnail = Convert.ToString(r["Thumbnail"]);
            userBookmark.Comment = Convert.ToString(r["Comment"]);
            userBookmark.IsPrivate = Convert.ToBoolean(r["IsPrivate"]);
            userBookmark.Rate = Convert.ToInt32(r["Rate"]);
            userBookmark.Category = (BookmarkCategory)Convert.ToInt32(r["Category"]);
            userBookmark.CreateDate = Convert.ToDateTime(r["CreateDate"]);
            return userBookmark;
        }

        #endregion

        #region Votes

        /// <summary>The votes by the date of the vote, the latest first unless asked otherwise.</summary>
        public static PagingDataSet<BookmarkVote> GetBookmarkVotes(BookmarkVoteQuery query)
        {
            // VoteType left at 0 counts every vote, and only Backer narrows to votes for; UserID
            // and BookmarkID together give one user's vote on one bookmark.
            List<object> values = new List<object>();
            string from = "FROM BookmarkVotes v WHERE 1 = 1";
            if (query.UserID > 0)
                from += " AND v.UserID = " + DataProvider.Param(values, query.UserID);
            if (query.BookmarkID > 0)
                from += " AND v.BookmarkID = " + DataProvider.Param(values, query.BookmarkID);
            if (query.VoteType == VoteType.Backer)
                from += " AND v.IsBacker = 1";

            // CreateDate orders the list but isn't read into the vote; VoteID breaks ties between
            // votes in the same second.
            return DataProvider.Page("SELECT v.BookmarkID, v.UserID, v.Author, v.IsBacker", from, "v.CreateDate", "v.VoteID", query.SortOrder, query.PageIndex, query.PageSize, query.IgnorePaging, delegate(IDataRecord r)
            {
                BookmarkVote vote = new BookmarkVote();
                vote.BookmarkID = Convert.ToInt32(r["BookmarkID"]);
                vote.UserID = Convert.ToInt32(r["UserID"]);
                vote.Author = Convert.ToString(r["Author"]);
                vote.IsBacker = Convert.ToBoolean(r["IsBacker"]);
                return vote;
            }, values);
        }

        /// <summary>Records the vote; a user's second vote on a bookmark replaces his first.</summary>
        public static void Vote(BookmarkVote vote)
        {
            // SQLite's INSERT OR REPLACE deletes a row clashing on a unique key, then inserts. A
            // backer voting again with IsBacker false lowers BackerCount by one, and the vote's
            // CreateDate becomes now.
            DataProvider.Execute("INSERT OR REPLACE INTO BookmarkVotes (BookmarkID, UserID, Author, IsBacker, CreateDate) VALUES (@p0, @p1, @p2, @p3, datetime('now', 'localtime'))",
                vote.BookmarkID, vote.UserID, vote.Author, vote.IsBacker);
        }

        #endregion

        #region Comments

        public static PagingDataSet<BookmarkComment> GetBookmarkComments(BookmarkCommentQuery query)
        {
            List<object> values = new List<object>();
            // The bookmark's ID is always a condition, so a query left at 0 finds only comments
            // whose BookmarkID is 0.
            string from = "FROM BookmarkComments c WHERE c.BookmarkID = " + DataProvider.Param(values, query.BookmarkID);
            return DataProvider.Page("SELECT c.CommentID, c.BookmarkID, c.UserID, c.Author, c.Comment, c.CreateDate", from, "c.CreateDate", "c.CommentID", query.SortOrder, query.PageIndex, query.PageSize, query.IgnorePaging, delegate(IDataRecord r)
            {
                BookmarkComment comment = new BookmarkComment();
                comment.CommentID = Convert.ToInt32(r["CommentID"]);
                comment.BookmarkID = Convert.ToInt32(r["BookmarkID"]);
                comment.UserID = Convert.ToInt32(r["UserID"]);
                comment.Author = Convert.ToString(r["Author"]);
                comment.Comment = Convert.ToString(r["Comment"]);
                comment.CreateDate = Convert.ToDateTime(r["CreateDate"]);
                return comment;
            }, values);
        }

        public static void CreateComment(BookmarkComment comment)
        {
            // The database stamps the local time; neither the object's CreateDate nor a new
            // CommentID goes back to the caller.
            DataProvider.Execute("INSERT INTO BookmarkComments (BookmarkID, UserID, Author, Comment, CreateDate) VALUES (@p0, @p1, @p2, @p3, datetime('now', 'localtime'))",
                comment.BookmarkID, comment.UserID, comment.Author, comment.Comment);
        }

        public static void DeleteComment(int commentID, int bookmarkID)
        {
            // Requiring the bookmark's ID as well means a comment ID belonging to another bookmark
            // deletes nothing.
            DataProvider.Execute("DELETE FROM BookmarkComments WHERE CommentID = @p0 AND BookmarkID = @p1", commentID, bookmarkID);
        }

        #endregion
    }
}
