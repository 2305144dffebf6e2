/*
 * Supplier PATCH verb: updates the purchase record through the shared UpdateRecord logic.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public class PatchSupplierImplementation : SupplierImplementation
    {
        protected override void OnApplyVerb(VerbDataContext context, JObject payload)
        {
            UpdateRecord(context, payload);
        }
    }
}
