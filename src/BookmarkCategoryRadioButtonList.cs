/*
 * Offers one radio button per bookmark category and exposes the choice as a BookmarkCategory
 * value. Each item's value is the category's integer as a string, and the typed SelectedValue
 * converts between that string and the enum.
 */
using System.Web.UI.WebControls;
using SpaceBuilder.Bookmarks.Components;

namespace SpaceBuilder.Bookmarks.Controls
{
    public class BookmarkCategoryRadioButtonList : RadioButtonList
    {
        public BookmarkCategoryRadioButtonList()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem("站点", ((int)BookmarkCategory.Site).ToString()));
            this.Items.Add(new ListItem("文章", ((int)BookmarkCategory.Article).ToString()));
            this.Items.Add(new ListItem("图片", ((int)BookmarkCategory.Picture).ToString()));
            this.Items.Add(new ListItem("视频", ((int)BookmarkCategory.Video).ToString()));
            this.Items.Add(new ListItem("音乐", ((int)BookmarkCategory.Music).ToString()));
            this.Items.Add(new ListItem("动画", ((int)BookmarkCategory.Flash).ToString()));
            this.Items.Add(new ListItem("游戏", ((int)BookmarkCategory.Game).ToString()));
            this.Items.Add(new ListItem("电子书籍", ((int)BookmarkCategory.Book).ToString()));
            this.Items.Add(new ListItem("商品", ((int)BookmarkCategory.Product).ToString()));
            // The default is set after the items are added so that a matching item exists. It goes
            // through the typed property, which stores the integer form of Article.
            SelectedValue = BookmarkCategory.Article;
            // Nine columns laid out horizontally put all nine categories on a single row.
            RepeatColumns = 9;
            RepeatDirection = RepeatDirection.Horizontal;
        }

        public BookmarkCategory SelectedValue
        {
            // Parses the selected item's integer string and casts it back to the enum, the reverse
            // of the setter below.
            get { return (BookmarkCategory)int.Parse(base.SelectedValue); }
            set { base.SelectedValue = ((int)value).ToString(); }
        }
    }
}
