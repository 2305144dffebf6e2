/*
 * Gives the local file queue a custom query. The queue builds one AccountsLocalFileQueueQuery in
 * its constructor and returns that same instance on every request. The query runs the base lookup
 * of queued uploads and rewraps each result as an AccountsLocalFileQueueQueryResult bound to the
 * queue and the current DataContext.
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;

namespace MelroLor
{
    class AccountsLocalFileQueue : LocalFileQueue
    {
        private IFileQuery _fileQuery;

        public AccountsLocalFileQueue(string appAdapterId)
            : base(appAdapterId)
        {
            _fileQuery = new AccountsLocalFileQueueQuery(this);
        }

        protected override IFileQuery OnGetFileQuery()
        {
            return _fileQuery;
        }
    }

    class AccountsLocalFileQueueQuery : LocalFileQueueQuery
    {
        public AccountsLocalFileQueueQuery(ILocalFileQueue localFileQueue)
            : base(localFileQueue)
        {
        }

        protected override IEnumerable<IFileQueryResult> OnRun(DataContext context)
        {
            // Get the uploads
            IEnumerable<IFileQueryResult> fileQueryResults = base.OnRun(context);

            // Results are copied into a list, so the base enumeration runs once, here, not lazily
            // in the caller.
            List<IFileQueryResult> newFileQueryResult = new List<IFileQueryResult>();

            foreach (var result in fileQueryResults)
            {
                // The as cast yields null when an upload item is not a FileUploadItem, and that
                // null is passed on rather than skipped.
                IFileQueryResult fileQueryResultExtended =
                     new AccountsLocalFileQueueQueryResult(this.LocalFileQueue, context, result.FileUploadItem as FileUploadItem);

                newFileQueryResult.Add(fileQueryResultExtended);
            }

            return newFileQueryResult;
        }
    }
}
