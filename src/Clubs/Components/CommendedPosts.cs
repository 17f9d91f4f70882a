using System;
using System.Collections.Generic;
using System.Data;
using MiroVel.Data.Utils;
using SpaceBuilder.Components;

namespace SpaceBuilder.Clubs.Components
{
    /// <summary>The posts recommended to clubs, which the clubs module writes.</summary>
    public static class CommendedPosts
    {
        /// <summary>A page of a club's recommendations; a recommended post has no replies of its own, so LastReplyDate orders by the date of the recommendation.</summary>
        public static PagingDataSet<CommendedPost> GetCommendedPosts(CommendedPostQuery query)
        {
            List<object> values = new List<object>();
            string from = "FROM CommendedPosts p WHERE p.ClubID = " + DataProvider.Param(values, query.ClubID)
                + " AND p.ApplicationType = " + DataProvider.Param(values, (int)query.ApplicationType);
            if (query.TagID > 0)
                from += " AND p.TagID = " + DataProvider.Param(values, query.TagID);
            if (query.CommenderUserID > 0)
                from += " AND p.CommenderUserID = " + DataProvider.Param(values, query.CommenderUserID);

            return DataProvider.Page("SELECT p.PostID, p.Author, p.CommenderUserID, p.Commender, p.CommendedDate", from, "p.CommendedDate", "p.CommendID", query.SortOrder, query.PageIndex, query.PageSize, query.IgnorePaging, delegate(IDataRecord r)
            {
                CommendedPost post = new CommendedPost();
                post.PostID = Convert.ToInt32(r["PostID"]);
                post.Author = Convert.ToString(r["Author"]);
                post.CommenderUserID = Convert.ToInt32(r["CommenderUserID"]);
                post.Commender = Convert.ToString(r["Commender"]);
                post.CommendedDate = Convert.ToDateTime(r["CommendedDate"]);
                return post;
            }, values);
        }
    }
}
