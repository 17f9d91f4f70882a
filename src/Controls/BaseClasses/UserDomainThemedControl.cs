using SpaceBuilder.Components;

namespace SpaceBuilder.Controls.BaseClasses
{
    /// <summary>A skinned control in a user's space, the one that UserDomainName names.</summary>
    public abstract class UserDomainThemedControl : TemplatedWebControl
    {
        private User currentDomainUser;

        /// <summary>The signed-in (or anonymous) user.</summary>
        protected User CurrentUser
        {
            get { return SBContext.Current.User; }
        }

        protected string CurrentUserDomainName
        {
            get { return SBContext.Current.UserDomainName; }
        }

        /// <summary>The owner of the space.</summary>
        protected User CurrentDomainUser
        {
            get
            {
                if (currentDomainUser == null)
                    currentDomainUser = Users.GetUser(CurrentUserDomainName);
                return currentDomainUser;
            }
        }

        protected bool IsUserDomainOwner
        {
            get { return !CurrentUser.IsAnonymous && CurrentDomainUser != null && CurrentDomainUser.UserID == CurrentUser.UserID; }
        }
    }
}
