using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor.Sdo
{
    /// <summary>A verb posted as a transaction (TransactionPost: a header and its splits).</summary>
    public abstract class TransactionImplementation : SdoVerbImplementation
    {
        protected object OnGetRecord()
        {
            return SdoWorkspace.CreateObject("TransactionPost");
        }

        protected void WriteFieldData(object field, object value)
        {
            ((IField)field).Value = value;
        }

        protected override bool VerbIsNewerThanLocalData(JObject json, object sdoObject)
        {
            return true;
        }
    }
}
