/*
 * Gives the site's club switch from web.config appSettings through one shared instance, which
 * parses the setting again on every read.
 */
using System.Configuration;

namespace SpaceBuilder.Configuration
{
    /// <summary>The site's settings in web.config.</summary>
    public class SBConfiguration
    {
        private static readonly SBConfiguration instance = new SBConfiguration();

        public static SBConfiguration Instance()
        {
            return instance;
        }

        /// <summary>Whether the site has clubs.</summary>
        public bool EnableClub
        {
            // bool.Parse accepts "true" or "false" in any case; a missing or other value throws.
            get { return bool.Parse(ConfigurationManager.AppSettings["EnableClub"]); }
        }
    }
}
