/*
 * A repeater base that, on load, asks the subclass to fill in a query, fetches the matching
 * recommended items newest first and binds them; subclasses may also override the item-bound hook
 * registered at init.
 */
using System;
using System.Web.UI.WebControls;
using SpaceBuilder.Components;

namespace SpaceBuilder.Controls.BaseClasses
{
    /// <summary>Lists the site's recommended items of the type that the subclass sets in QuerySetInBind.</summary>
    public abstract class CommendItemRepeater : Repeater
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ItemDataBound += new RepeaterItemEventHandler(CommendItemRepeater_ItemDataBound);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            CommendedItemQuery query = new CommendedItemQuery();
            // This runs before the fetch, so whatever the subclass sets is what GetCommendedItems
            // filters on.
            QuerySetInBind(query);
            DataSource = CommendedItems.GetCommendedItems(query);
            DataBind();
        }

        protected abstract void QuerySetInBind(CommendedItemQuery query);

        protected virtual void CommendItemRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
        }
    }
}
