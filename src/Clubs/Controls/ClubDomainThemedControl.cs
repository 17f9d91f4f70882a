using SpaceBuilder.Components;
using SpaceBuilder.Controls.BaseClasses;

namespace SpaceBuilder.Clubs.Controls
{
    /// <summary>A skinned control in a club's space, the one that ClubDomainName names.</summary>
    public abstract class ClubDomainThemedControl : TemplatedWebControl
    {
        private Components.Club currentClub;

        protected Components.Club CurrentClub
        {
            get
            {
                if (currentClub == null)
                    currentClub = Components.Clubs.GetClub(SBContext.Current.ClubDomainName);
                return currentClub;
            }
        }
    }
}
