/*
 * Contact PATCH verb: rewrites an existing address at the payload's index via UpdateAddress.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public class PatchContactImplementation : ContactImplementation
    {
        protected override void OnApplyVerb(VerbDataContext context, JObject payload)
        {
            UpdateAddress(context, payload);
        }
    }
}
