using System;
using System.Collections.Generic;
using System.Data;

namespace SpaceBuilder.Components
{
    public static class Tags
    {
        private const string SelectUserTags = "SELECT t.TagID, t.UserID, t.TagName, t.TagType, "
            + "(SELECT COUNT(DISTINCT o.UserID) FROM UserTags o WHERE o.TagName = t.TagName AND o.TagType = t.TagType) AS UserCount, "
            + "(SELECT COUNT(*) FROM UserBookmarkTags x JOIN UserTags o ON o.TagID = x.TagID WHERE o.TagName = t.TagName AND o.TagType = t.TagType) AS ItemCountOfSite, "
            + "(SELECT COUNT(*) FROM UserBookmarkTags x WHERE x.TagID = t.TagID) AS ItemCount FROM UserTags t ";

        /// <summary>The characters that separate tag names typed in one box: spaces, commas and semicolons, half- and full-width.</summary>
        public static char[] SplitCharacters
        {
            get { return new char[] { ' ', ',', ';', '　', '，', '；' }; }
        }

        /// <summary>The user's tags of that type. The flags ask for caching: there is no cache here.</summary>
        public static IList<UserTag> GetUserTags(int userID, TagType tagType, bool cacheable, bool flushCache)
        {
            return DataProvider.Query(SelectUserTags + "WHERE t.UserID = @p0 AND t.TagType = @p1 ORDER BY t.TagName", Read, userID, (int)tagType);
        }

        /// <summary>The tags of one saved bookmark.</summary>
        internal static IList<UserTag> GetUserBookmarkTags(int userBookmarkID)
        {
            return DataProvider.Query(SelectUserTags + "WHERE t.TagID IN (SELECT TagID FROM UserBookmarkTags WHERE UserBookmarkID = @p0) ORDER BY t.TagName", Read, userBookmarkID);
        }

        /// <summary>The tag names that the saves of a bookmark carry, one tag for each name.</summary>
        internal static IList<UserTag> GetBookmarkTags(int bookmarkID)
        {
            return DataProvider.Query(SelectUserTags + "WHERE t.TagID IN (SELECT x.TagID FROM UserBookmarkTags x JOIN UserBookmarks u ON u.UserBookmarkID = x.UserBookmarkID WHERE u.BookmarkID = @p0) GROUP BY t.TagName ORDER BY t.TagName", Read, bookmarkID);
        }

        /// <summary>Makes the user's tag, or takes the one of that name and type he already has, and fills TagID.</summary>
        public static void CreateUserTag(UserTag tag)
        {
            object tagID = DataProvider.Scalar("SELECT TagID FROM UserTags WHERE UserID = @p0 AND TagType = @p1 AND TagName = @p2", tag.UserID, (int)tag.TagType, tag.TagName);
            tag.TagID = tagID != null ? Convert.ToInt32(tagID)
                : DataProvider.Insert("INSERT INTO UserTags (UserID, TagType, TagName) VALUES (@p0, @p1, @p2)", tag.UserID, (int)tag.TagType, tag.TagName);
        }

        /// <summary>Attaches the tags to a saved bookmark.</summary>
        public static void PasteUserTag(int itemID, int[] tagIDs)
        {
            foreach (int tagID in tagIDs)
                DataProvider.Execute("INSERT OR IGNORE INTO UserBookmarkTags (UserBookmarkID, TagID) VALUES (@p0, @p1)", itemID, tagID);
        }

        public static ClubTag GetClubTag(int tagID, int clubID)
        {
            return DataProvider.QueryOne("SELECT TagID, TagName FROM ClubTags WHERE TagID = @p0 AND ClubID = @p1", delegate(IDataRecord r)
            {
                ClubTag tag = new ClubTag();
                tag.TagID = Convert.ToInt32(r["TagID"]);
                tag.TagName = (string)r["TagName"];
                return tag;
            }, tagID, clubID);
        }

        private static UserTag Read(IDataRecord r)
        {
            UserTag tag = new UserTag();
            tag.TagID = Convert.ToInt32(r["TagID"]);
            tag.UserID = Convert.ToInt32(r["UserID"]);
            tag.TagName = (string)r["TagName"];
            tag.TagType = (TagType)Convert.ToInt32(r["TagType"]);
            tag.UserCount = Convert.ToInt32(r["UserCount"]);
            tag.ItemCount = Convert.ToInt32(r["ItemCount"]);
            tag.ItemCountOfSite = Convert.ToInt32(r["ItemCountOfSite"]);
            return tag;
        }
    }
}
