using System;
using System.Data;

namespace SpaceBuilder.Components
{
    public static class Users
    {
        private const string Select = "SELECT UserID, UserName, DisplayName, UserType, IsBookmarkAdministrator, IsUserDomainAdministrator FROM Users ";

        /// <summary>The user with that ID, or null. cacheable asks for no cache here: there is none.</summary>
        public static User GetUser(int userID, bool cacheable)
        {
            return DataProvider.QueryOne(Select + "WHERE UserID = @p0", Read, userID);
        }

        /// <summary>The user with that name (the name of his space), or null.</summary>
        public static User GetUser(string userName)
        {
            return DataProvider.QueryOne(Select + "WHERE UserName = @p0", Read, userName);
        }

        private static User Read(IDataRecord r)
        {
            User user = new User();
            user.UserID = Convert.ToInt32(r["UserID"]);
            user.UserName = (string)r["UserName"];
            user.DisplayName = (string)r["DisplayName"];
            user.UserType = (UserType)Convert.ToInt32(r["UserType"]);
            user.IsBookmarkAdministrator = Convert.ToBoolean(r["IsBookmarkAdministrator"]);
            user.IsUserDomainAdministrator = Convert.ToBoolean(r["IsUserDomainAdministrator"]);
            return user;
        }
    }
}
