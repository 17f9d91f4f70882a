namespace SpaceBuilder.Components
{
    /// <summary>A tag that one user gives his items.</summary>
    public class UserTag
    {
        public int TagID { get; set; }

        public int UserID { get; set; }

        public string TagName { get; set; }

        public TagType TagType { get; set; }

        /// <summary>The number of users who have a tag of this name.</summary>
        public int UserCount { get; set; }

        /// <summary>The number of this user's saved bookmarks under this tag.</summary>
        public int ItemCount { get; set; }

        /// <summary>The number of saved bookmarks on the site under this tag name.</summary>
        public int ItemCountOfSite { get; set; }
    }
}
