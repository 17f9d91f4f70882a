namespace SpaceBuilder.Components
{
    /// <summary>The module a recommended club post comes from.</summary>
    public enum ApplicationType
    {
        Bookmark = 1
    }

    /// <summary>The kind of item recommended on the site.</summary>
    public enum CommendType
    {
        Bookmark = 1
    }

    /// <summary>Which saves a query keeps: All keeps every one, Public the public ones.</summary>
    public enum PrivateType
    {
        All = 0,
        Public = 1
    }

    public enum SBExceptionType
    {
        ResourceAccessDenine
    }

    public enum SortOrder
    {
        Ascending,
        Descending
    }

    public enum TagType
    {
        Normal,
        Bookmark,
        BookmarkUserTag
    }

    /// <summary>The part of a user's space that a link opens.</summary>
    public enum UserDomainMenuType
    {
        IndexHome,
        BlogHome,
        Post,
        Comments,
        Bookmarks
    }

    public enum UserType
    {
        User,
        Registered,
        NormalUser,
        Administrator,
        SysAdmin
    }

    /// <summary>The kind of object whose views are counted.</summary>
    public enum ViewObject
    {
        Bookmark = 1
    }
}
