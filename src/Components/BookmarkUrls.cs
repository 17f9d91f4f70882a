using System.Web;

namespace SpaceBuilder.Components
{
    /// <summary>URLs of the bookmarks in a user's space.</summary>
    public class BookmarkUrls
    {
        private static readonly BookmarkUrls instance = new BookmarkUrls();

        public static BookmarkUrls Instance()
        {
            return instance;
        }

        /// <summary>QuickAdd saves for the signed-in user, whatever space the link is shown in.</summary>
        public string CreateUserBookmark(string userDomainName)
        {
            return Globals.GetUrl("Bookmarks/QuickAdd.aspx");
        }

        public string CopyBookmark(int bookmarkID)
        {
            return Globals.GetUrl("Bookmarks/QuickAdd.aspx?BookmarkID=" + bookmarkID);
        }

        public string ManageUserBookmarks(string userDomainName)
        {
            return Globals.GetUrl("User/ManageBookmarks.aspx?UserDomainName=" + HttpUtility.UrlEncode(userDomainName));
        }

        public string ListBookmarksByCategory(string userDomainName, int category)
        {
            return Globals.GetUrl("User/Bookmarks.aspx?UserDomainName=" + HttpUtility.UrlEncode(userDomainName) + "&Category=" + category);
        }

        /// <summary>A page of the user space's editing module.</summary>
        public string UpdateUserBookmark(string userDomainName, int userBookmarkID)
        {
            return Globals.GetUrl("User/UpdateBookmark.aspx?UserDomainName=" + HttpUtility.UrlEncode(userDomainName) + "&UserBookmarkID=" + userBookmarkID);
        }
    }
}
