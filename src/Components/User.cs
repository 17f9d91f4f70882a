namespace SpaceBuilder.Components
{
    /// <summary>A user of the site; an anonymous visitor is a User with IsAnonymous set.</summary>
    public class User
    {
        public int UserID { get; set; }

        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public UserType UserType { get; set; }

        public bool IsAnonymous { get; set; }

        public bool IsBookmarkAdministrator { get; set; }

        public bool IsUserDomainAdministrator { get; set; }
    }
}
