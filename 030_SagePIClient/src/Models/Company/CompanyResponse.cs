/*
 * Company returned by the service: the base fields plus the service's own companyId, timestamps
 * and the direct debit integrations linked to it.
 */
using System;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Company
{
    public class CompanyResponse : CompanyBase, IErrorContainingResponse
    {
        /// <summary>
        /// Json.NET matches each parameter to the JSON key of the same name. errors is not a
        /// parameter and is set afterwards through [JsonProperty].
        /// </summary>
        [JsonConstructor]
        public CompanyResponse(string sageCompanyName, string sageCompanyId, string companyId, DirectDebitIntegration[] integrations, DateTime? createdDate, DateTime? updatedDate) 
            : base(sageCompanyName, sageCompanyId)
        {
            this.companyId = companyId;
            this.createdDate = createdDate;
            this.updatedDate = updatedDate;
            this.integrations = integrations;
        }
        
        public string companyId { get; private set; }

        public DateTime? createdDate { get; private set; }

        public DateTime? updatedDate { get; private set; }

        /// <summary>
        /// Null when the JSON has no integrations key.
        /// </summary>
        public DirectDebitIntegration[] integrations { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
