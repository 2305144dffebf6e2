/*
 * Mandate as returned by the service, both in single responses and inside
 * MandateResponseCollection. It extends the base fields with the service's mandate id, lifecycle
 * dates, status and setup URI. It also holds the customer and instructions as response types, and
 * the origin.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Customer;
using Sage.PI.Client.Models.Error;
using Sage.PI.Client.Models.Instruction;
using Sage.PI.Client.Models.Origin;
using System;

namespace Sage.PI.Client.Models.Mandate
{
    public class MandateResponse : MandateBase, IErrorContainingResponse
    {
        /// <summary>
        /// Json.NET calls this constructor with each parameter bound to the JSON key of the same
        /// name. Keys with no matching parameter, such as errors, are applied afterwards through
        /// their properties.
        /// </summary>
        [JsonConstructor]
        public MandateResponse(
            string mandateProvider, 
            string mandateReference, 
            string description, 
            MandateScheme? scheme, 
            string mandateSetupLanguage, 
            CustomerResponse customer, 
            string mandateId, 
            DateTime? requestedDate, 
            DateTime? setupDate, 
            DateTime? updatedDate,
            DateTime? nextPossibleChargeDate, 
            bool paymentsRequireApproval, 
            MandateStatus? status,
            string mandateSetupUri,
            InstructionResponse[] instructions,
            Origin.Origin? origin)
            : base(mandateProvider, mandateReference, description, scheme, mandateSetupLanguage)
        {
            this.customer = customer;
            this.mandateId = mandateId;
            this.requestedDate = requestedDate;
            this.setupDate = setupDate;
            this.updatedDate = updatedDate;
            this.nextPossibleChargeDate = nextPossibleChargeDate;
            // paymentsRequireApproval is a plain bool, so an absent key gives false rather than
            // null.
            this.paymentsRequireApproval = paymentsRequireApproval;
            this.status = status;
            this.mandateSetupUri = mandateSetupUri;
            this.instructions = instructions;
            this.origin = origin;
        }

        public CustomerResponse customer { get; private set; }

        public string mandateId { get; private set; }

        public DateTime? requestedDate { get; private set; }

        public DateTime? setupDate { get; private set; }

        public DateTime? updatedDate { get; private set; }

        public DateTime? nextPossibleChargeDate { get; private set; }

        public bool paymentsRequireApproval { get; private set; }

        public MandateStatus? status { get; private set; }

        public string mandateSetupUri { get; private set; }

        public InstructionResponse[] instructions { get; private set; }

        /// <summary>
        /// Origin.Origin is written qualified because a plain Origin here would name the imported
        /// namespace Sage.PI.Client.Models.Origin.
        /// </summary>
        public Origin.Origin? origin { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
