/*
 * One page of payments, with paging counters from ModelCollectionBase. payments is null when the
 * JSON has no payments key.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentResponseCollection : ModelCollectionBase
    {
        [JsonConstructor]
        public PaymentResponseCollection(int size, int totalPages, int totalElements, int numberOfElements, int pageNumber, PaymentResponse[] payments) 
            : base(size, totalPages, totalElements, numberOfElements, pageNumber)
        {
            this.payments = payments;
        }

        public PaymentResponse[] payments { get; private set; }
    }
}
