/*
 * Mandate body for requests. Only mandateProvider is required and the other arguments default to
 * null. When a customer or instructions are given, they are serialized inside the same body.
 */
using Sage.PI.Client.Models.Customer;
using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Models.Mandate
{
    public class MandateRequest : MandateBase
    {
        public MandateRequest(string mandateProvider, string mandateReference = null, string description = null, MandateScheme? scheme = null, string mandateSetupLanguage = null, CustomerRequest customer = null, InstructionRequest[] instructions = null)
            : base(mandateProvider, mandateReference, description, scheme, mandateSetupLanguage)
        {
            this.customer = customer;
            this.instructions = instructions;
        }

        public CustomerRequest customer { get; private set; }

        public InstructionRequest[] instructions { get; private set; }
    }
}
