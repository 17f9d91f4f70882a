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
            if (SBContext.Current.User.IsAnonymous)
            {
                FormsAuthentication.RedirectToLoginPage();
                HttpContext.Current.Response.End();
            }
            throw new HttpException(403, exceptionType.ToString());
        }
    }
}
