using System.Web;
using System.Web.UI.WebControls;
using SpaceBuilder.Components;

namespace SpaceBuilder.Controls
{
    /// <summary>A user's display name, linked to his space; this module has no avatar images.</summary>
    public class UserAvatar : HyperLink
    {
        public User User
        {
            set
            {
                Text = HttpUtility.HtmlEncode(value.DisplayName);
                NavigateUrl = UserUrls.Instance().UserChannelHome(value.UserID, UserDomainMenuType.Bookmarks);
            }
        }
    }
}
