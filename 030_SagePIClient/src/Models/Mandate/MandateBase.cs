/*
 * Mandate fields shared by requests and responses: provider, reference, description, scheme and
 * setup language. scheme is nullable, so a request that leaves it null has it omitted by the
 * serializer, and a response without it reads back as null.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Mandate
{
    public class MandateBase
    {
        [JsonConstructor]
        public MandateBase(string mandateProvider, string mandateReference, string description, MandateScheme? scheme, string mandateSetupLanguage)
        {
            this.mandateProvider = mandateProvider;
            this.mandateReference = mandateReference;
            this.description = description;
            this.scheme = scheme;
            this.mandateSetupLanguage = mandateSetupLanguage;
        }

        public string mandateProvider { get; protected set; }

        public string mandateReference { get; protected set; }

        public string description { get; protected set; }

        public MandateScheme? scheme { get; protected set; }

        public string mandateSetupLanguage { get; protected set; }
    }
}
