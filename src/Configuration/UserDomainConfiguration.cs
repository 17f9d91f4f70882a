using System.Configuration;

namespace SpaceBuilder.Configuration
{
    /// <summary>The settings of users' spaces in web.config.</summary>
    public class UserDomainConfiguration
    {
        private static readonly UserDomainConfiguration instance = new UserDomainConfiguration();

        public static UserDomainConfiguration Instance()
        {
            return instance;
        }

        /// <summary>The most characters a reply (a comment) may hold.</summary>
        public int MaxLengthPerReply
        {
            get { return int.Parse(ConfigurationManager.AppSettings["MaxLengthPerReply"]); }
        }
    }
}
