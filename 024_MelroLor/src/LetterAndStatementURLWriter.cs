/*
 * Writes URLs for letter and statement artefacts, which are kept in contact history rather than on
 * invoices. It first checks that the linked customer or supplier account exists. It then creates
 * or updates the DocLinkContactHistory row for the artefact, and finally sets HasExternalLink on
 * the contact history record. Unlike the invoice writers, the link is written before the flag, so
 * a flag failure leaves the link in place.
 */
using System;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    class LetterAndStatementURLWriter : URLWriter
    {
        protected override void OnWriteURL(IFileUploadItem fileUploadItem, string url)
        {
            WriteDocumentLink(fileUploadItem, url);
            WriteDocumentLinkFlag(fileUploadItem, url);
        }

        private void WriteDocumentLink(IFileUploadItem fileUploadItem, string url)
        {
            // A link type other than Customer or Supplier, or an account that is not found, counts
            // as missing and throws.
            if (!LinkedResourceExists(fileUploadItem))
            {
                throw new Exception("Failed to load object!");
            }

            IDocLinkContactHistory docLink = SdoWorkspace.CreateObject("DocLinkContactHistory") as IDocLinkContactHistory;

            if (docLink == null)
            {
                return;
            }

            object linkVar = GetArtefactNumber(fileUploadItem.Id);
            // The key is the artefact number, 'C' for a customer link or 'S' otherwise, and the
            // linked account reference. After the existence check, 'S' can only mean Supplier.
            object salPur = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkType == "Customer" ? 'C' : 'S';
            object refn = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkId;

            // When no row matches, the same three key values are set on the object before Update.
            if (!docLink.Load(ref linkVar, ref salPur, ref refn))
            {
                docLink.UniqueID = GetArtefactNumber(fileUploadItem.Id);
                docLink.SalPur = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkType == "Customer" ? 'C' : 'S';
                docLink.Refn = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkId;
            }

            docLink.DocumentLink = url;
            if (!docLink.Update())
            {
                throw new Exception("Failed to update object!");
            }
        }

        private void WriteDocumentLinkFlag(IFileUploadItem fileUploadItem, string url)
        {
            IContactHistory contactHistory = SdoWorkspace.CreateObject("ContactHistory") as IContactHistory;

            // A null object ends the method silently, but a record that cannot be loaded throws.
            if (contactHistory == null)
            {
                return;
            }

            object linkVar = GetArtefactNumber(fileUploadItem.Id);
            if (!contactHistory.Load(ref linkVar))
            {
                throw new Exception("Failed to load object!");
            }

            contactHistory.HasExternalLink = 1;

            if (!contactHistory.Update())
            {
                throw new Exception("Failed to update object!");
            }
        }

        private bool LinkedResourceExists(IFileUploadItem fileUploadItem)
        {
            // Each branch sets ACCOUNT_REF to the link id and reports whether the matching sales
            // or purchase record is found.
            if (((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkType == "Customer")
            {
                ISalesRecord salesRecord = SdoWorkspace.CreateObject("SalesRecord") as ISalesRecord;

                object linkVar = "ACCOUNT_REF";

                salesRecord.Fields.Item(ref linkVar).Value = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkId;

                return salesRecord.Find(false);
            }
            else if (((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkType == "Supplier")
            {
                IPurchaseRecord purchaseRecord = SdoWorkspace.CreateObject("PurchaseRecord") as IPurchaseRecord;

                object linkVar = "ACCOUNT_REF";

                purchaseRecord.Fields.Item(ref linkVar).Value = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).LinkId;

                return purchaseRecord.Find(false);
            }

            return false;
        }
    }
}
