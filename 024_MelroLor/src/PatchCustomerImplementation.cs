/*
 * Customer PATCH verb: updates the sales record through the shared UpdateRecord logic.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public class PatchCustomerImplementation : CustomerImplementation
    {
        protected override void OnApplyVerb(VerbDataContext context, JObject payload)
        {
            UpdateRecord(context, payload);
        }
    }
}
