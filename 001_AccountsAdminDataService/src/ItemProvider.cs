using AccountsAdminService.Interfaces;
using Druid.DataVirtualization;
using System.Collections.Generic;
using System.ComponentModel;

namespace AccountsAdminDataService
{
    /// <summary>
    /// Provides items to data virtualization.
    /// </summary>
    /// <typeparam name="T">The type of item to retrieve.</typeparam>

    public class ItemProvider<T> : IItemsProvider<T>
    {
        /// <summary>
        /// Held for the provider's lifetime; every count and page request goes through it, so the
        /// provider keeps no items or counts of its own.
        /// </summary>
        IAccountsAdminClientDataService _dataService;


        public ItemProvider(IAccountsAdminClientDataService dataService)
        {
            _dataService = dataService;
        }

        // Get total number of items.
        public int FetchCount(IEnumerable<FilterDescriptor> filters = null)
        {
            // A null filter list is passed on as is; what it means is left to the data service.
            return _dataService.GetFetchCount<T>(filters);
        }

        // Fetch a range of items.
        public IList<T> FetchRange(int startIndex, int pageCount,
            out int overallCount, SortDescriptionCollection sortDescriptions = null,
            IEnumerable<FilterDescriptor> filters = null)
        {
            // Only this call fills overallCount, from the same service request as the page.
            return _dataService.GetRange<T>(startIndex, pageCount, out overallCount, sortDescriptions, filters);
        }
    }
}
