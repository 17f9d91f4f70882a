using System;
using System.Collections.Generic;
using System.Data;

namespace SpaceBuilder.Components
{
    /// <summary>The site's recommended items, which the recommendations module writes.</summary>
    public static class CommendedItems
    {
        /// <summary>The items of the query's type, the latest first.</summary>
        public static IList<CommendedItem> GetCommendedItems(CommendedItemQuery query)
        {
            return DataProvider.Query("SELECT ItemID, CommendType, CommendedDate FROM CommendedItems WHERE CommendType = @p0 ORDER BY CommendedDate DESC, CommendID DESC", delegate(IDataRecord r)
            {
                CommendedItem item = new CommendedItem();
                item.ItemID = Convert.ToInt32(r["ItemID"]);
                item.CommendType = (CommendType)Convert.ToInt32(r["CommendType"]);
                item.CommendedDate = Convert.ToDateTime(r["CommendedDate"]);
                return item;
            }, (int)query.CommendType);
        }
    }
}
