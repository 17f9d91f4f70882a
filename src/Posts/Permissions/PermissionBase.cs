using System.Web;
using System.Web.Security;
using SpaceBuilder.Components;

namespace SpaceBuilder.Posts.Permissions
{
    public class PermissionBase
    {
        /// <summary>Refuses the request: an anonymous user is sent to sign in, a signed-in one gets HTTP 403.</summary>
        public static void RedirectOrExcpetion(SBExceptionType exceptionType)
        {
            HttpResponse response = HttpContext.Current.Response;
            if (SBContext.Current.User.IsAnonymous)
                response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.RawUrl), false);
            else
            {
                response.StatusCode = 403;
                response.Write("您没有权限访问此页面（" + exceptionType + "）");
            }
            response.End();
        }
    }
}
