/*
 * Routes a URL write to the writer registered for the upload's artefact type. Invoices, quotations
 * and credits use InvoiceAndCreditURLWriter, letters and statements use
 * LetterAndStatementURLWriter, and purchase orders use PurchaseOrderURLWriter, with a separate
 * instance for each type.
 */
using System.Collections.Generic;
using System;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

using MelroLor.Sdo;

namespace MelroLor
{
    public class FileURLWriter
    {
        private Dictionary<string, IURLWriter> _urlWriters;
        public ISdoConnectionManager ConnectionManager { get; set; }

        public FileURLWriter(ISdoConnectionManager connectionManager = null)
        {
            ConnectionManager = connectionManager;
            _urlWriters = new Dictionary<string, IURLWriter>();
            _urlWriters.Add(ArtefactType.Invoice, new InvoiceAndCreditURLWriter());
            _urlWriters.Add(ArtefactType.Quotation, new InvoiceAndCreditURLWriter());
            _urlWriters.Add(ArtefactType.Credit, new InvoiceAndCreditURLWriter());
            _urlWriters.Add(ArtefactType.Letter, new LetterAndStatementURLWriter());
            _urlWriters.Add(ArtefactType.Statement, new LetterAndStatementURLWriter());
            _urlWriters.Add(ArtefactType.PurchaseOrder, new PurchaseOrderURLWriter());
        }

        public void WriteURL(DataContext context, IFileUploadItem fileUploadItem, string url)
        {
            // The cast throws when the resource specification is not an
            // ArtefactResourceSpecification. A type with no registered writer is ignored without
            // error.
            string artefactType = ((ArtefactResourceSpecification)fileUploadItem.ResourceSpecification).Type;

            if (_urlWriters.ContainsKey(artefactType))
            {
                // The connection manager is copied onto the writer on every call, so a change to
                // ConnectionManager takes effect on the next write.
                _urlWriters[artefactType].ConnectionManager = ConnectionManager;
                _urlWriters[artefactType].WriteURL(context, fileUploadItem, url);
            }
        }
    }
}
