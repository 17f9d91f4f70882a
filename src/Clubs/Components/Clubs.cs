/*
 * Looks up a club by its space's name, for ClubDomainThemedControl.
 */
using System;
using SpaceBuilder.Components;

namespace SpaceBuilder.Clubs.Components
{
    public static class Clubs
    {
        public static Club GetClub(string domainName)
        {
            // Matches the exact DomainName text; the reader casts both names straight to string.
            return DataProvider.QueryOne("SELECT ClubID, ClubName, DomainName FROM Clubs WHERE DomainName = @p0", delegate(System.Data.IDataRecord r)
            {
                Club club = new Club();
                club.ClubID = Convert.ToInt32(r["ClubID"]);
                club.ClubName = (string)r["ClubName"];
                club.DomainName = (string)r["DomainName"];
                return club;
            }, domainName);
        }
    }
}
