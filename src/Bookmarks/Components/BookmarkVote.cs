namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>A user's vote on a bookmark; a backer votes for it.</summary>
    public class BookmarkVote
    {
        public int BookmarkID { get; set; }

        public int UserID { get; set; }

        public string Author { get; set; }

        public bool IsBacker { get; set; }
    }
}
