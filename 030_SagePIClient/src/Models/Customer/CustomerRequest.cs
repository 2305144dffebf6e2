/*
 * Customer body for requests; every argument is optional, and null ones are left out of the
 * serialized JSON.
 */
namespace Sage.PI.Client.Models.Customer
{
    public class CustomerRequest : CustomerBase
    {
        public CustomerRequest(string customerReference = null, string firstName = null, string lastName = null, string email = null, string companyName = null, CustomerAddress address = null) 
            : base(customerReference, firstName, lastName, email, companyName, address)
        {
        }
    }
}
