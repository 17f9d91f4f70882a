/*
 * Builds the channel's page URLs from Globals.GetUrl paths. The overloads each add one query pair
 * to a simpler one, so each must open it with '?' or '&' according to what the base URL already
 * holds.
 */
using System.Web;

namespace SpaceBuilder.Components
{
    /// <summary>URLs of the site-wide bookmark channel.</summary>
    public class ChannelUrls
    {
        private static readonly ChannelUrls instance = new ChannelUrls();

        public static ChannelUrls Instance()
        {
            return instance;
        }

        public string BookmarkHome()
        {
            return Globals.GetUrl("Bookmarks/Default.aspx");
        }

        public string ListBookmarks(int sortBy)
        {
            // Category 0 lists every category: sortBy 3 gives BookmarkHome() +
            // "?Category=0&SortBy=3", sorted by backers.
            return ListBookmarksByCategory(0, sortBy);
        }

        /// <summary>Category 0 lists every category.</summary>
        public string ListBookmarksByCategory(int category)
        {
            // BookmarkHome has no query string, so Category opens it with '?'.
            return BookmarkHome() + "?Category=" + category;
        }

        public string ListBookmarksByCategory(int category, int sortBy)
        {
            return ListBookmarksByCategory(category) + "&SortBy=" + sortBy;
        }

        public string ListBookmarksByTag(string tagName)
        {
            return Globals.GetUrl("Bookmarks/Tag.aspx?TagName=" + HttpUtility.UrlEncode(tagName));
        }

        public string ListBookmarksByTag(string tagName, int sortBy)
        {
            // The tag URL already carries TagName, so SortBy follows with '&'.
            return ListBookmarksByTag(tagName) + "&SortBy=" + sortBy;
        }

        public string ShowBookmark(int bookmarkID)
        {
            return Globals.GetUrl("Bookmarks/Show.aspx?BookmarkID=" + bookmarkID);
        }

        public string ShowBookmark(int bookmarkID, int showMode)
        {
            // ShowBookmark's URL already carries BookmarkID, so ShowMode follows with '&'.
            return ShowBookmark(bookmarkID) + "&ShowMode=" + showMode;
        }

        public string BookmarkRelateMessagesForTab(int bookmarkID, int showMode)
        {
            return Globals.GetUrl("Bookmarks/RelateMessages.aspx?BookmarkID=" + bookmarkID + "&ShowMode=" + showMode);
        }

        /// <summary>This module has no redirect page: the link goes to the bookmark's own URL.</summary>
        public string BookmarkRedirect(int bookmarkID, string bookmarkUrl)
        {
            return bookmarkUrl;
        }

        /// <summary>The results page's path on the search site (see Globals.FullPathForSearchSite).</summary>
        public string BookmarkSearchResults()
        {
            // Not passed through Globals.GetUrl: the path stays relative to the search site.
            return "/Bookmarks/Results.aspx";
        }

        /// <summary>A page of the channel's editing module.</summary>
        public string UpdateBookmark(int bookmarkID)
        {
            return Globals.GetUrl("Bookmarks/Update.aspx?BookmarkID=" + bookmarkID);
        }

        /// <summary>A page of the clubs module.</summary>
        public string CommendPostToClub(ApplicationType applicationType, int postID)
        {
            // The application type goes in as its number.
            return Globals.GetUrl("Club/CommendPost.aspx?ApplicationType=" + (int)applicationType + "&PostID=" + postID);
        }
    }
}
