/*
 * One page of mandates. The paging counters come from ModelCollectionBase, and the mandates array
 * holds the items of this page.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Mandate
{
    public class MandateResponseCollection : ModelCollectionBase
    {
        [JsonConstructor]
        public MandateResponseCollection(int size, int totalPages, int totalElements, int numberOfElements, int pageNumber, MandateResponse[] mandates) 
            : base(size, totalPages, totalElements, numberOfElements, pageNumber)
        {
            this.mandates = mandates;
        }

        public MandateResponse[] mandates { get; private set; }
    }
}
