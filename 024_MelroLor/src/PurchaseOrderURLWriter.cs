/*
 * Sets HAS_EXTERNAL_LINK on the purchase order found by ORDER_NUMBER, after which the base class
 * writes the order's document link under LedgerId.Pop. Unlike invoices, there is no audit trail
 * step, and a missing order cancels the edit and throws.
 */
using System;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    class PurchaseOrderURLWriter : InvoiceAndCreditURLWriterBase
    {
        public override void WriteDocumentLinkFlag(IFileUploadItem fileUploadItem, string url)
        {
            IPopRecord popRecord = SdoWorkspace.CreateObject("POPRECORD") as IPopRecord;
            popRecord.Edit();

            object linkVar = "ORDER_NUMBER";
            popRecord.Fields.Item(ref linkVar).Value = GetArtefactNumber(fileUploadItem.Id);

            if (!popRecord.Find(false))
            {
                popRecord.CancelUpdate();
                throw new Exception("Failed to load object!");
            }

            linkVar = "HAS_EXTERNAL_LINK";
            popRecord.Fields.Item(ref linkVar).Value = 1;

            if (!popRecord.Update())
            {
                throw new Exception("Failed to update object!");
            }
        }
    }
}
