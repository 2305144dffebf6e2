/*
 * One page of settlements. The paging counters come from ModelCollectionBase, and settlements
 * holds this page's items, or null if the key is absent.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Settlement
{
    public class SettlementResponseCollection : ModelCollectionBase
    {
        [JsonConstructor]
        public SettlementResponseCollection(int size, int totalPages, int totalElements, int numberOfElements, int pageNumber, SettlementResponse[] settlements) 
            : base(size, totalPages, totalElements, numberOfElements, pageNumber)
        {
            this.settlements = settlements;
        }

        public SettlementResponse[] settlements { get; private set; }
    }
}
