/*
 * Builds server-relative links to pages of the tags, bookmarks and recommendations modules through
 * one shared instance, each method appending its query string to the application root via
 * Globals.GetUrl.
 */
using System.Web;

namespace SpaceBuilder.Components
{
    public class GlobalUrls
    {
        private static readonly GlobalUrls instance = new GlobalUrls();

        public static GlobalUrls Instance()
        {
            return instance;
        }

        /// <summary>A page of the tags module.</summary>
        public string ManageUserTags(string userName, UserType userType, TagType tagType)
        {
            // Names are URL-encoded and the enums go in as their numbers, so TagType.Bookmark
            // gives TagType=1.
            return Globals.GetUrl("User/ManageTags.aspx?UserName=" + HttpUtility.UrlEncode(userName) + "&UserType=" + (int)userType + "&TagType=" + (int)tagType);
        }

        public string ShowBookmarksByTag(string userDomainName, string tagName)
        {
            return Globals.GetUrl("User/Bookmarks.aspx?UserDomainName=" + HttpUtility.UrlEncode(userDomainName) + "&TagName=" + HttpUtility.UrlEncode(tagName));
        }

        /// <summary>A page of the site's recommendations module.</summary>
        public string CreateCommendedItem(CommendType commendType, int itemID)
        {
            // CommendType.Bookmark with item 7 gives Commend/Create.aspx?CommendType=1&ItemID=7
            // under the root.
            return Globals.GetUrl("Commend/Create.aspx?CommendType=" + (int)commendType + "&ItemID=" + itemID);
        }
    }
}
