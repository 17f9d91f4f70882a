using System.Configuration;
using System.Web;

namespace SpaceBuilder.Components
{
    public static class Globals
    {
        public static string SiteName
        {
            get { return ConfigurationManager.AppSettings["SiteName"]; }
        }

        /// <summary>The URL of a path on the search site, which is a server of its own (setting SearchSiteUrl).</summary>
        public static string FullPathForSearchSite(string url)
        {
            return ConfigurationManager.AppSettings["SearchSiteUrl"].TrimEnd('/') + url;
        }

        /// <summary>The server-relative URL of a path under the application's root.</summary>
        public static string GetUrl(string path)
        {
            return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath) + path;
        }
    }
}
