/*
 * Wraps the current HTTP request for the controls. Current creates one instance on first use and
 * keeps it in HttpContext.Items for the rest of the request. The instance looks up the signed-in
 * user once and reads query-string values for the space and club being shown.
 */
using System.Web;

namespace SpaceBuilder.Components
{
    /// <summary>The current request as the controls see it: one per request.</summary>
    public class SBContext
    {
        private HttpContext context;
        private User user;

        private SBContext(HttpContext context)
        {
            this.context = context;
        }

        public static SBContext Current
        {
            get
            {
                // Items lives only for this request, so the instance and its cached user are never
                // shared between requests.
                SBContext current = HttpContext.Current.Items["SBContext"] as SBContext;
                if (current == null)
                {
                    current = new SBContext(HttpContext.Current);
                    HttpContext.Current.Items["SBContext"] = current;
                }
                return current;
            }
        }

        /// <summary>The signed-in user, or an anonymous user when there is none.</summary>
        public User User
        {
            get
            {
                // The lookup runs once; if an authenticated name matches no row, GetUser returns
                // null and the anonymous user below is cached instead.
                if (user == null && context.Request.IsAuthenticated)
                    user = Users.GetUser(context.User.Identity.Name);
                if (user == null)
                {
                    user = new User();
                    user.IsAnonymous = true;
                }
                return user;
            }
        }

        public string RawUrl
        {
            get { return context.Request.RawUrl; }
        }

        /// <summary>The name of the user's space that the request is about (the owner's UserName).</summary>
        public string UserDomainName
        {
            get { return GetStringFromQueryString("UserDomainName", null); }
        }

        public string ClubDomainName
        {
            get { return GetStringFromQueryString("ClubDomainName", null); }
        }

        public int GetIntFromQueryString(string key, int defaultValue)
        {
            int value;
            // A missing or non-numeric value, such as PageIndex=abc, gives defaultValue.
            return int.TryParse(context.Request.QueryString[key], out value) ? value : defaultValue;
        }

        public string GetStringFromQueryString(string key, string defaultValue)
        {
            // A key present with an empty value comes back as an empty string, not the default.
            return context.Request.QueryString[key] ?? defaultValue;
        }
    }
}
