namespace SpaceBuilder.Components
{
    /// <summary>A tag of a club, under which its members recommend posts.</summary>
    public class ClubTag
    {
        public int TagID { get; set; }

        public string TagName { get; set; }
    }
}
