/*
 * A horizontal yes/no radio list whose selection is read and set as a bool.
 */
using System.Web.UI.WebControls;

namespace SpaceBuilder.Controls
{
    public class YesNoRadioButtonList : RadioButtonList
    {
        public YesNoRadioButtonList()
        {
            Items.Add(new ListItem("是", "true"));
            Items.Add(new ListItem("否", "false"));
            RepeatDirection = RepeatDirection.Horizontal;
        }

        public new bool SelectedValue
        {
            // Nothing selected reads as false, the same as the second item.
            get { return base.SelectedValue == "true"; }
            set { base.SelectedValue = value ? "true" : "false"; }
        }
    }
}
