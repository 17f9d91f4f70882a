// Stand-in for the maker's utility library (MiroVel.Utils.WebUtils), which can't be had:
// only the members that the controls call.
using System;
using System.Web;

namespace MiroVel.Utils
{
    public static class WebUtils
    {
        /// <summary>The absolute URL of a server-relative path, on this request's host.</summary>
        public static string FullPath(string relativeUrl)
        {
            return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + relativeUrl;
        }
    }
}
