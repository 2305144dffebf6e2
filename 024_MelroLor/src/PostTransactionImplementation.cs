/*
 * Posts accounting transactions from a JSON payload into Sage through SDO objects, either at once
 * or as one half of a linked pair. OnApplyVerb sends the payload down the linked path when
 * originatorType and originatorId both have values, and down the plain path otherwise. A plain
 * post fills a header and one split, updates it, and then may attach a document link. A "first"
 * linked payload is only cached. A "second" payload finds it in the cache by its originatorId,
 * checks that the linkIds match, posts both, and allocates the second against the first.
 * VerbSchema entries decide which JSON properties become record members or fields.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MelroLor.Sdo;
using MelroLor.Sdo.JSonSdoVerbType;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;
using static MelroLor.Sdo.SdoManager;

namespace MelroLor
{
    public class PostTransactionImplementation : TransactionImplementation
    {
        /// <summary>
        /// Sub-resource names given to IsSubResource, so that header and split writes each take
        /// only their own schema entries.
        /// </summary>
        private const string _headerResource = "header";
        private const string _splitResource = "split";
        /// <summary>
        /// Schema property names whose values mark a payload as linked and name its partner.
        /// </summary>
        private const string _originatorType = "originatorType";
        private const string _originatorId = "originatorId";

        /// <summary>
        /// The only originatorType values accepted for a linked payload; PostLinkedTransaction
        /// rejects any other value.
        /// </summary>
        private const string _firstLinkedTransaction = "first";
        private const string _secondLinkedTransaction = "second";

        protected override void OnApplyVerb(VerbDataContext context, JObject json)
        {
            // IsLinkedTransaction needs both originator values to be non-empty, so a payload with
            // only one of them is posted as a plain transaction.
            if (IsLinkedTransaction(context, json))
            {
                PostLinkedTransaction(context, json);
                return;
            }

            PostTransaction(context, json);
        }

        protected void PostTransaction(VerbDataContext context, JObject json)
        {
            var transactionPost = OnGetRecord() as ITransactionPost;

            // exract header data from json payload
            var header = transactionPost.Header;
            // WriteTypeSpecificData runs after the schema-driven header write. If the schema also
            // maps ACCOUNT_REF or BANK_CODE, the link-based value written later is the one that
            // stays.
            WriteHeader(context, json, header);
            WriteTypeSpecificData(context, json, header);

            // extract split data from json payload
            object missing = Type.Missing;
            // Type.Missing fills the optional COM argument, which has to be passed by ref. Each
            // post gets exactly one split.
            ISplitData split = transactionPost.Items.Add(ref missing);
            WriteSplit(context, json, split);

            // post main transaction party
            if (!transactionPost.Update())
                throw new SdoVerbException($"Failed to update transaction, an unknown error occurred");

            // create a document link if required
            var documentLink = CreateDocumentLink();
            // WriteDocumentLink reads the posted header back through PostingNumber, so it has to
            // follow a successful Update.
            if (WriteDocumentLink(context, json, documentLink, transactionPost))
            {
                if (!documentLink.Update())
                    throw new SdoVerbException("Failed to update transaction document, an unknown error occurred");
            }
        }

        protected void PostLinkedTransaction(VerbDataContext context, JObject json)
        {
            // First throws if the schema has no originatorType entry. GetValue is not null-checked
            // here because IsLinkedTransaction has already found a non-empty value.
            var originatorTypeDetails = VerbSchema.First(x => x.PropertyName == _originatorType);
            var originatorTypeValue = GetValue(context, json, originatorTypeDetails).ToString();

            if (originatorTypeValue == _firstLinkedTransaction)
            {
                PostFirstLinkedTransaction(context, json);
                return;
            }

            if (originatorTypeValue == _secondLinkedTransaction)
            {
                PostSecondLinkedTransaction(context, json);
                return;
            }

            throw new VerbExecutionException(
                new NotificationMessage("Linked transaction has an invalid originatorType", ""), 
                false, 
                null);
        }

        protected void PostFirstLinkedTransaction(VerbDataContext context, JObject firstPayload)
        {
            // The first half is stored and nothing is posted. Posting waits until a matching
            // second payload arrives.
            LinkedTransactionsCache.AddLinkedTransaction(context, firstPayload);   
        }

        protected void PostSecondLinkedTransaction(VerbDataContext context, JObject secondPayload)
        {
            var originatorIdDetails = VerbSchema.First(x => x.PropertyName == _originatorId);
            var originatorValue = GetValue(context, secondPayload, originatorIdDetails).ToString();
            // This reads the same originatorId as the line above. It is used only in the not-found
            // message.
            var secondLinkId = GetValue(context, secondPayload, originatorIdDetails).ToString();

            var firstPayload = LinkedTransactionsCache.GetLinkedTransaction(context, originatorValue);
            if (firstPayload == null)
                throw new VerbExecutionException(
                    new NotificationMessage($"originatorId [{originatorValue}] for transaction [{secondLinkId}] cannot be found", ""),
                    false,
                    null);

            // Both lookups fetch the same schema entry, which is then applied to each payload to
            // compare their linkIds.
            var firstLinkIdDetails = VerbSchema.First(x => x.PropertyName == "linkId");
            var firstLinkId = GetValue(context, firstPayload, firstLinkIdDetails);

            var secondLinkIdDetails = VerbSchema.First(x => x.PropertyName == "linkId");
            var secondLinkedId = GetValue(context, secondPayload, secondLinkIdDetails);

            // GetValue returns object, so the two ids are compared by value.
            if (!object.Equals(firstLinkId, secondLinkedId))
                throw new VerbExecutionException(
                    new NotificationMessage($"linkIds do not match first linkId[{firstLinkId}], second linkId [{secondLinkedId}]"), 
                    false, 
                    null);

            // process first part of linked transaction
            var transactionPost1 = OnGetRecord() as ITransactionPost;

            // Both records are filled before any Update, so IsPostable and CanBeAllocated can
            // check the pair first.
            var header1 = transactionPost1.Header;
            WriteHeader(context, firstPayload, header1);
            WriteTypeSpecificData(context, firstPayload, header1);

            object missing1 = Type.Missing;
            ISplitData split1 = transactionPost1.Items.Add(ref missing1);
            WriteSplit(context, firstPayload, split1);

            // process second part of linked transaction
            var transactionPost2 = OnGetRecord() as ITransactionPost;

            var header2 = transactionPost2.Header;
            WriteHeader(context, secondPayload, header2);
            WriteTypeSpecificData(context, secondPayload, header2);

            // Reuses the Type.Missing value from the first split.
            ISplitData split2 = transactionPost2.Items.Add(ref missing1);
            WriteSplit(context, secondPayload, split2);


            // post main linked transaction party
            if (!transactionPost1.IsPostable() || !transactionPost2.IsPostable())
                throw new SdoVerbException($"Unable to post linked transactions. One of the transactions is invalid. First linkId[{firstLinkId}], Second linkId [{secondLinkedId}]");

            // Asked of the first post with both unposted splits, before anything is written.
            if (!transactionPost1.CanBeAllocated(split1, split2))
                throw new SdoVerbException($"Linked transactions cannot be allocated together. First linkId[{firstLinkId}], Second linkId [{secondLinkedId}]");

            // Updates run in this order: first post, first link, second post, second link. Any
            // failure throws at that step, and steps already done stay written.
            if (!transactionPost1.Update())
                throw new SdoVerbException($"Unable to post first linked transactions, an unknown error occurred. First linkId[{firstLinkId}], Second linkId [{secondLinkedId}]");

            var documentLink1 = CreateDocumentLink();
            if (WriteDocumentLink(context, firstPayload, documentLink1, transactionPost1))
            {
                if (!documentLink1.Update())
                    throw new SdoVerbException($"Failed to update transaction document, an unknown error occurred. LinkId[{firstLinkId}]");
            }

            if (!transactionPost2.Update())
                throw new SdoVerbException($"Unable to post second linked transactions, an unknown error occurred. First linkId[{firstLinkId}], Second linkId [{secondLinkedId}]");

            var documentLink2 = CreateDocumentLink();
            if (WriteDocumentLink(context, secondPayload, documentLink2, transactionPost2))
            {
                if (!documentLink2.Update())
                    throw new SdoVerbException($"Failed to update transaction document, an unknown error occurred. LinkId[{secondLinkedId}]");
            }


            // Reads both posted headers back to get the FIRST_SPLIT of each. These are the split
            // numbers that AllocatePayment matches.
            var invoice = SdoWorkspace.CreateObject("HeaderData") as IHeaderData;
            invoice.Read(transactionPost1.PostingNumber);
            object firstSplitFieldName = "FIRST_SPLIT";
            var invFirstSpilt = Convert.ToInt32(invoice.Fields.Item(ref firstSplitFieldName).Value);

            var receipt = SdoWorkspace.CreateObject("HeaderData") as IHeaderData;
            receipt.Read(transactionPost2.PostingNumber);
            var receiptFirstSpilt = Convert.ToInt32(receipt.Fields.Item(ref firstSplitFieldName).Value);
            object foreignGrossFieldName = "FOREIGN_GROSS";
            // The amount is the second post's FOREIGN_GROSS, taken from its in-memory header. The
            // date comes straight from the payload's "date" key and not through the schema.
            var receiptTotalValue = Convert.ToDouble(header2.Fields.Item(ref foreignGrossFieldName).Value);
            var allocateDate = secondPayload["date"].Value<DateTime>();

            // The whole receipt value is allocated from the second post's first split to the first
            // post's first split.
            if (!transactionPost2.AllocatePayment(invFirstSpilt, receiptFirstSpilt, receiptTotalValue, allocateDate))
                throw new SdoVerbException($"Linked transactions cannot be allocated together. First linkId[{firstLinkId}], Second linkId [{secondLinkedId}]");
        }

        private bool IsLinkedTransaction(VerbDataContext context, JObject json)
        {
            var originatorTypeDetails = VerbSchema.First(x => x.PropertyName == _originatorType);
            var originatorIdDetails = VerbSchema.First(x => x.PropertyName == _originatorId);

            var originatorType = GetValue(context, json, originatorTypeDetails)?.ToString();
            // An absent originatorType or originatorId (null) makes the payload a plain transaction.
            var originatorId = GetValue(context, json, originatorIdDetails)?.ToString();

            // Example: originatorType "first" with an empty originatorId gives false, so the
            // payload is posted as a plain transaction.
            return !string.IsNullOrEmpty(originatorType) && !string.IsNullOrEmpty(originatorId);
        }

        protected void WriteHeader(VerbDataContext context, JObject json, IHeaderData header)
        {
            WriteTransactionRecordData(context, json, header, _headerResource);
        }

        protected void WriteSplit(VerbDataContext context, JObject json, ISplitData split)
        {
            WriteTransactionRecordData(context, json, split, _splitResource);
        }

        protected bool WriteDocumentLink(VerbDataContext context, JObject json, IDocumentLink documentLink, ITransactionPost transactionPost)
        {
            // Only a string value counts as an attachment. A null or non-string value returns
            // false, and the caller then skips the link Update.
            var attachment = GetValue(context, json, VerbSchema.First(x => x.FieldName == "DOCUMENT_LINK")) as string;
            if (attachment == null)
            {
                return false;
            }


            // extract split number and prepare document link fields
            var postingNumber = transactionPost.PostingNumber;
            // Posting number leads to the posted header, whose FIRST_SPLIT leads to the split,
            // whose TRAN_NUMBER is the key the document link is loaded by.
            var postedHeader = SdoWorkspace.CreateObject("HeaderData") as IHeaderData;
            postedHeader.Read(postingNumber);
            object firstSplitFieldName = "FIRST_SPLIT";
            var firstSplitNumber = Convert.ToInt32(postedHeader.Fields.Item(ref firstSplitFieldName).Value);

            var postedSplit = SdoWorkspace.CreateObject("SplitData") as ISplitData;
            postedSplit.Read(firstSplitNumber);

            object tranNumberFieldName = "TRAN_NUMBER";
            var tranNumber = postedSplit.Fields.Item(ref tranNumberFieldName).Value;
            documentLink.Load(ref tranNumber);

            // Populate fields
            documentLink.DocumentLink = attachment;
            // TransactionID takes the same TRAN_NUMBER that was used to load the link, converted
            // to int.
            documentLink.TransactionID = Convert.ToInt32(tranNumber);

            return true;
        }

        protected void WriteTransactionRecordData(VerbDataContext context, JObject json, object file, string resource)
        {
            // extract and write to record fields
            foreach (var prop in VerbSchema)
            {
                // Only schema entries for the requested resource are written. Null values are
                // skipped, so absent JSON properties leave the record's defaults in place.
                if (!prop.IsSubResource(resource))
                    continue;

                var value = GetValue(context, json, prop);
                if (value == null)
                    continue;

                // An entry that is both member and field is written twice: once as a property set
                // by FieldName, and once into the Fields collection.
                if (prop.IsMember)
                    InvokeSetProperty(file, prop.FieldName, new[] { value });

                if (!prop.IsField)
                    continue;

                object fieldName = prop.FieldName;
                // Field writes apply only to header or split records; for any other object they
                // are skipped.
                if (file is IHeaderData header)
                    WriteFieldData(header.Fields.Item(ref fieldName), value);
                else if (file is ISplitData split)
                    WriteFieldData(split.Fields.Item(ref fieldName), value);
            }
        }

        protected void WriteTypeSpecificData(VerbDataContext context, JObject json, IHeaderData header)
        {
            object bankCodeFieldName = "BANK_CODE";
            // linkType and type are read directly from the JSON, not through the schema.
            var linkType = json["linkType"].Value<string>();
            var transactionType = json["type"].Value<string>();

            // Example: linkType "customer" with type "SalesReceipt" sets ACCOUNT_REF from linkId
            // and BANK_CODE from accountId. "bank" sets only BANK_CODE from linkId. Any other
            // linkType writes nothing.
            switch (linkType)
            {
                case "bank":
                    WriteFieldData(header.Fields.Item(ref bankCodeFieldName), GetValue(context, json, VerbSchema.First(x => x.PropertyName == "linkId")));
                    break;

                case "customer":
                case "supplier":
                    object accountFieldName = "ACCOUNT_REF";
                    WriteFieldData(header.Fields.Item(ref accountFieldName), GetValue(context, json, VerbSchema.First(x => x.PropertyName == "linkId")));
                    if (transactionType == "SalesReceipt" || transactionType == "SalesReceiptOnAccount" || transactionType == "PurchasePayment" || transactionType == "PurchasePaymentOnAccount")
                    {
                        WriteFieldData(header.Fields.Item(ref bankCodeFieldName), GetValue(context, json, VerbSchema.First(x => x.PropertyName == "accountId")));
                    }
                    break;

                default:
                    break;
            }
        }

        protected IDocumentLink CreateDocumentLink()
        {
            // Each call creates a new, unloaded link object. WriteDocumentLink loads it by
            // transaction number before it is updated.
            return SdoWorkspace.CreateObject("DocumentLink") as IDocumentLink;
        }
    }
}
