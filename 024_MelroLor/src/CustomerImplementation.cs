/*
 * Ties the shared record logic to sales records: OnGetRecord creates a SalesRecord, keeps it in
 * _record and returns it.
 */
using Newtonsoft.Json.Linq;
using MelroLor.Sdo;
using Sage.Data.Exchange.Model;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    public abstract class CustomerImplementation : SalPurRecordImplementation
    {
        protected override object OnGetRecord()
        {
            _record = CreateRecord("SalesRecord");
            return _record;
        }
    }
}
