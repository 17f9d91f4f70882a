using System.Web;

namespace SpaceBuilder.Components
{
    public class UserUrls
    {
        private static readonly UserUrls instance = new UserUrls();

        public static UserUrls Instance()
        {
            return instance;
        }

        /// <summary>
        /// A part of the user's space: ~/User/Bookmarks.aspx for the bookmarks, the pages of other
        /// modules for the other menus.
        /// </summary>
        public string UserChannelHome(int userID, UserDomainMenuType menuType)
        {
            return Globals.GetUrl("User/" + menuType + ".aspx?UserDomainName=" + HttpUtility.UrlEncode(Users.GetUser(userID, true).UserName));
        }
    }
}
