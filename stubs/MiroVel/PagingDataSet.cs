// Stand-in for the maker's data library (MiroVel.Data.Utils.PagingDataSet), which can't be had:
// one page of records and the count of the whole query.
using System.Collections.Generic;

namespace MiroVel.Data.Utils
{
    public class PagingDataSet<T>
    {
        public PagingDataSet(IList<T> records, int totalRecords)
        {
            Records = records;
            TotalRecords = totalRecords;
        }

        public IList<T> Records { get; private set; }

        public int TotalRecords { get; private set; }
    }
}
