/*
 * Builds club page URLs from the club's domain name, through one shared instance.
 */
using System.Web;
using SpaceBuilder.Components;

namespace SpaceBuilder.Clubs.Components
{
    public class ClubUrls
    {
        private static readonly ClubUrls instance = new ClubUrls();

        public static ClubUrls Instance()
        {
            return instance;
        }

        /// <summary>A page of the clubs module.</summary>
        public string ClubDomainHome(string domainName)
        {
            // The domain name is URL-encoded before it goes into the query string.
            return Globals.GetUrl("Club/Default.aspx?ClubDomainName=" + HttpUtility.UrlEncode(domainName));
        }

        public string BookmarkHome(string domainName)
        {
            return Globals.GetUrl("Club/Bookmarks.aspx?ClubDomainName=" + HttpUtility.UrlEncode(domainName));
        }
    }
}
