namespace SpaceBuilder.Bookmarks.Components
{
    /// <summary>The category numbers that BookmarkCategoryList links to (0 there is every category).</summary>
    public enum BookmarkCategory
    {
        Site = 11,
        Article = 21,
        Picture = 22,
        Video = 23,
        Music = 24,
        Flash = 25,
        Game = 51,
        Book = 61,
        Product = 71
    }

    public enum SortBookmarkCommentsBy
    {
        CreateDate
    }

    public enum SortBookmarkVotesBy
    {
        VoteDate
    }

    /// <summary>Sent as the SortBy number of the channel's list, which takes only numbers above 0.</summary>
    public enum SortBookmarksBy
    {
        CreateDate = 1,
        UserCount = 2,
        BackerCount = 3,
        CommentCount = 4,
        DayHitTimes = 5,
        WeekHitTimes = 6,
        HitTimes = 7
    }

    public enum SortUserBookmarksBy
    {
        CreateDate,
        TagWords
    }

    public enum VoteType
    {
        Backer = 1
    }
}
