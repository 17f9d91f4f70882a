using System;

namespace SpaceBuilder.Components
{
    /// <summary>An item that the site recommends, such as a bookmark.</summary>
    public class CommendedItem
    {
        public int ItemID { get; set; }

        public CommendType CommendType { get; set; }

        public DateTime CommendedDate { get; set; }
    }

    public class CommendedItemQuery
    {
        public CommendType CommendType { get; set; }
    }
}
