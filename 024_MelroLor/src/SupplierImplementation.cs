/*
 * Supplier base: OnGetRecord creates a PurchaseRecord, stores it in _record and returns it for the
 * shared record code.
 */
using MelroLor.Sdo;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public abstract class SupplierImplementation : SalPurRecordImplementation
    {
        protected override object OnGetRecord()
        {
            _record = CreateRecord("PurchaseRecord");
            return _record;
        }
    }
}
