// Stand-in for Druid.DataVirtualization: the provider contract a virtualizing list pages through, and its filters.
using System.Collections.Generic;
using System.ComponentModel;

namespace Druid.DataVirtualization
{
    public enum FilterOperator
    {
        Contains,
        Equal,
        GreaterEqual,
        Minor,
        NotEqual,
        MachesAnySmallest
    }

    /// <summary>One filter of a virtual list: a column name, an operator and the value compared.</summary>
    public class FilterDescriptor
    {
        public string Column { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Supplies a virtual list with its item count and with pages of items.</summary>
    public interface IItemsProvider<T>
    {
        int FetchCount(IEnumerable<FilterDescriptor> filters = null);

        IList<T> FetchRange(int startIndex, int pageCount, out int overallCount,
            SortDescriptionCollection sortDescriptions = null, IEnumerable<FilterDescriptor> filters = null);
    }
}
