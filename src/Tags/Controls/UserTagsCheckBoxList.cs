using System.Web;
using System.Web.UI.WebControls;
using SpaceBuilder.Components;

namespace SpaceBuilder.Tags.Controls
{
    /// <summary>A user's tags of one type to tick: text the tag's name, value its TagID.</summary>
    public class UserTagsCheckBoxList : CheckBoxList
    {
        public int UserID { get; set; }

        public TagType TagType { get; set; }

        public void Bind()
        {
            Items.Clear();
            foreach (UserTag tag in SpaceBuilder.Components.Tags.GetUserTags(UserID, TagType, false, false))
                Items.Add(new ListItem(HttpUtility.HtmlEncode(tag.TagName), tag.TagID.ToString()));
        }
    }
}
