/*
 * Paging metadata shared by the mandate, payment and settlement collections: page size, total
 * pages and elements, the element count on this page, and the page number. These are non-nullable
 * ints, so a key missing from the JSON reads as 0.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models
{
    public class ModelCollectionBase : IErrorContainingResponse
    {
        [JsonConstructor]
        public ModelCollectionBase(int size, int totalPages, int totalElements, int numberOfElements, int pageNumber)
        {
            this.size = size;
            this.totalPages = totalPages;
            this.totalElements = totalElements;
            this.numberOfElements = numberOfElements;
            this.pageNumber = pageNumber;
        }

        public int size { get; private set; }

        public int totalPages { get; private set; }

        public int totalElements { get; private set; }

        public int numberOfElements { get; private set; }

        public int pageNumber { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
