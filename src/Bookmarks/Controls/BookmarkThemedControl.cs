using SpaceBuilder.Controls.BaseClasses;

namespace SpaceBuilder.Bookmarks.Controls
{
    /// <summary>A bookmark control in a user's space; without a SkinName it loads Bookmarks/Skin-&lt;class name&gt;.ascx.</summary>
    public abstract class BookmarkThemedControl : UserDomainThemedControl
    {
    }
}
