/*
 * Shared URL writing for invoice-ledger and purchase order artefacts. Subclasses supply the record
 * flag write, and the base then creates or updates the DocLinkInvOrder row keyed by artefact
 * number and ledger id.
 */
using System;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    /// <summary>
    /// Handles invoice and credit url writer base.
    /// </summary>
    /// <see cref="OnWriteURL"/>
    abstract class InvoiceAndCreditURLWriterBase : URLWriter
    {
        /// <summary>
        /// Order matters: the flag write runs first, so when it throws, no document link is
        /// written.
        /// </summary>
        protected override void OnWriteURL(IFileUploadItem fileUploadItem, string url)
        {
            WriteDocumentLinkFlag(fileUploadItem, url);
            WriteDocumentLink(fileUploadItem, url);
        }

        public abstract void WriteDocumentLinkFlag(IFileUploadItem fileUploadItem, string url);

        /// <summary>
        /// Writes to the DocLinkInvOrder object to create or update the document link. This part of the URL write sequence
        /// is shared by invoice, credit and purchase order artefacts.
        /// </summary>
        public void WriteDocumentLink(IFileUploadItem fileUploadItem, string url)
        {
            IDocLinkInvOrder docLink = SdoWorkspace.CreateObject("DocLinkInvOrder") as IDocLinkInvOrder;

            // When the SDO object cannot be created as IDocLinkInvOrder, the method returns
            // without writing and without error.
            if (docLink == null)
            {
                return;
            }

            object ledgerId = GetLedgerID(fileUploadItem.Id);
            object invOrdNo = GetArtefactNumber(fileUploadItem.Id);

            // If no link exists for this number and ledger, the key fields are set on the object
            // before Update; otherwise the loaded row is updated.
            if (!docLink.Load(ref invOrdNo, ref ledgerId))
            {
                docLink.Number = (Int32)invOrdNo;
                docLink.LedgerID = (long)ledgerId;
            }

            docLink.DocumentLink = url;
            if (!docLink.Update())
            {
                throw new Exception("Failed to update object!");
            }
        }

        /// <summary>
        /// Invoices, quotations and credits share LedgerId.Invoice (261), and purchase orders use
        /// LedgerId.Pop (268). Any other type, such as a letter, throws.
        /// </summary>
        private long GetLedgerID(string artefactId)
        {
            switch (GetArtefactType(artefactId))
            {
                case ArtefactType.Invoice:
                    return Convert.ToInt32(LedgerId.Invoice);
                case ArtefactType.Quotation:
                    return Convert.ToInt32(LedgerId.Invoice);
                case ArtefactType.Credit:
                    return Convert.ToInt32(LedgerId.Invoice);
                case ArtefactType.PurchaseOrder:
                    return Convert.ToInt32(LedgerId.Pop);
                default:
                    throw new Exception("Invalid Ledger ID");
            }
        }
    }
}
