/*
 * Defines three bookmark display modes with explicit values one to three.
 */
namespace SpaceBuilder.Bookmarks.Controls
{
    public enum BookmarkShowMode
    {
        Comments = 1,
        BookmarkUsers = 2,
        Backers = 3
    }
   
}
