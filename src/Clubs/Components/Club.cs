namespace SpaceBuilder.Clubs.Components
{
    public class Club
    {
        public int ClubID { get; set; }

        public string ClubName { get; set; }

        /// <summary>The name of the club's space in URLs.</summary>
        public string DomainName { get; set; }
    }
}
