/*
 * Offers a horizontal star rating from 0, meaning unrated, to 5, with each item's value being its
 * number as a string and 0 selected by default.
 */
using System.Web.UI.WebControls;

namespace SpaceBuilder.Bookmarks.Controls
{
	public class RateRadioButtonList : RadioButtonList
	{
		public RateRadioButtonList()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem("未评级","0"));
			this.Items.Add(new ListItem("一星","1"));
			this.Items.Add(new ListItem("二星","2"));
			this.Items.Add(new ListItem("三星","3"));
			this.Items.Add(new ListItem("四星","4"));
			this.Items.Add(new ListItem("五星","5"));
			// The default is set after the items exist, so the value "0" matches the unrated item.
			this.SelectedValue = "0";
            RepeatDirection = RepeatDirection.Horizontal;
		}
	}
}
