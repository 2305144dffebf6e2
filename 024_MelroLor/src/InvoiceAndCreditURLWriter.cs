/*
 * Sets the external-link flag on an invoice record through SDO. For invoices already posted to the
 * ledgers, it also marks every split of the matching audit trail header and points each split's
 * document link at the URL. The base class calls WriteDocumentLinkFlag before its shared invoice
 * document link write, so any exception here stops that write.
 */
using System;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    class InvoiceAndCreditURLWriter : InvoiceAndCreditURLWriterBase
    {
        public override void WriteDocumentLinkFlag(IFileUploadItem fileUploadItem, string url)
        {
            // Edit is called before the lookup, so a failed Find cancels the pending edit with
            // CancelUpdate before throwing.
            IInvoiceRecord invRecord = SdoWorkspace.CreateObject("InvoiceRecord") as IInvoiceRecord;
            invRecord.Edit();

            object linkVar = "INVOICE_NUMBER";
            invRecord.Fields.Item(ref linkVar).Value = GetArtefactNumber(fileUploadItem.Id);

            if (!invRecord.Find(false))
            {
                invRecord.CancelUpdate();
                throw new Exception("Failed to load object!");
            }

            linkVar = "HAS_EXTERNAL_LINK";
            invRecord.Fields.Item(ref linkVar).Value = 1;

            if (!invRecord.Update())
            {
                throw new Exception("Failed to update object!");
            }

            // The flag is already saved at this point, and an exception from the audit trail step
            // does not undo it.
            UpdateAuditTrailDocumentLinkIfInvoiceUpdatedToLedgers(invRecord, url);
        }

        private void UpdateAuditTrailDocumentLinkIfInvoiceUpdatedToLedgers(IInvoiceRecord invoiceRecord, string url)
        {
            // Nothing further is done for unposted invoices.
            object linkVar = "POSTED_CODE";
            if (Convert.ToBoolean(invoiceRecord.Fields.Item(ref linkVar).Value))
            {
                linkVar = "INVOICE_NUMBER";
                object invoiceNo = Convert.ToInt32(invoiceRecord.Fields.Item(ref linkVar).Value);

                object searchField = "ISP_REFERENCE";
                IHeaderData header = SdoWorkspace.CreateObject("HeaderData") as IHeaderData;
                // Headers are searched by ISP_REFERENCE equal to the invoice number, and deleted
                // matches are skipped with FindNext. If every match is deleted, the method ends
                // quietly, but finding no match at all throws.
                if (header.FindFirst(searchField, invoiceNo))
                {
                    linkVar = "DELETED_FLAG";
                    bool deleted = Convert.ToBoolean(header.Fields.Item(ref linkVar).Value);

                    while (deleted)
                    {
                        if (!header.FindNext(searchField, invoiceNo))
                        {
                            break;
                        }
                        deleted = Convert.ToBoolean(header.Fields.Item(ref linkVar).Value);
                    }

                    if (!deleted)
                    {
                        // Splits form a chain: FIRST_SPLIT starts it and each NEXT_SPLIT points
                        // onward until 0. For example, FIRST_SPLIT 10, split 10 with NEXT_SPLIT
                        // 11, and split 11 with NEXT_SPLIT 0 update splits 10 and 11, then stop.
                        linkVar = "FIRST_SPLIT";
                        int splitNo = Convert.ToInt32(header.Fields.Item(ref linkVar).Value);

                        ISplitData split = SdoWorkspace.CreateObject("SplitData") as ISplitData;

                        do
                        {
                            if (!split.Read(splitNo))
                            {
                                throw new Exception("Failed to read object!");
                            }

                            linkVar = "HAS_EXTERNAL_LINK";
                            split.Fields.Item(ref linkVar).Value = 1;

                            if (!split.Write(splitNo))
                            {
                                throw new Exception("Failed to update object!");
                            }

                            linkVar = "TRAN_NUMBER";
                            object tranNo = split.Fields.Item(ref linkVar).Value;
                            // The result of Load is not checked; the link and transaction id are
                            // assigned either way before Update.
                            IDocumentLink docLink = SdoWorkspace.CreateObject("DocumentLink") as IDocumentLink;
                            docLink.Load(ref tranNo);
                            docLink.DocumentLink = url;
                            docLink.TransactionID = Convert.ToInt32(tranNo);
                            if (!docLink.Update())
                            {
                                throw new Exception("Failed to update object!");
                            }

                            linkVar = "NEXT_SPLIT";
                            splitNo = Convert.ToInt32(split.Fields.Item(ref linkVar).Value);
                        } while (splitNo != 0);
                    }
                }
                else
                {
                    throw new Exception("Failed to read object!");
                }
            }
        }
    }
}
