/*
 * Maps coded values to their display words by reading the items of the radio-button lists that
 * offer those values, once, when the shared instance is built.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls;
using SpaceBuilder.Bookmarks.Controls;

namespace SpaceBuilder.Components
{
    /// <summary>The words for coded values, read from the lists that offer those values.</summary>
    public class Wordbook
    {
        private static readonly Wordbook instance = new Wordbook();

        /// <summary>
        /// Built with the static instance, so each list's items are read only once per application
        /// domain.
        /// </summary>
        private IDictionary<int, string> bookmarkCategory = Words(new BookmarkCategoryRadioButtonList());
        private IDictionary<int, string> bookmarkRate = Words(new RateRadioButtonList());

        public static Wordbook Instance()
        {
            return instance;
        }

        public IDictionary<int, string> BookmarkCategory
        {
            get { return bookmarkCategory; }
        }

        public IDictionary<int, string> BookmarkRate
        {
            get { return bookmarkRate; }
        }

        private static IDictionary<int, string> Words(ListControl list)
        {
            Dictionary<int, string> words = new Dictionary<int, string>();
            foreach (ListItem item in list.Items)
                words[int.Parse(item.Value)] = item.Text;
            return words;
        }
    }
}
