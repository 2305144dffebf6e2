// Stand-in for the interop declarations of the accounts program's SDO data objects (COM server
// SDOEngine.24): only the interfaces and members 024 calls. No implementation lives here; an engine is
// handed to 024 through SdoConnectionManager.SetEngine.
namespace Sage.Accounts.SdoInterfaces
{
    public enum ErrorCode { SDO_ENGINE_ERROR_CODE_NONE = 0 }

    public enum AddressTypes { atRegistered = 0, atTrading = 1 }

    public interface ISDOError { ErrorCode Code { get; } string Text { get; } }

    public interface IWorkspaces { object Add(object name); }

    public interface ISDOEngine { IWorkspaces Workspaces { get; } ISDOError LastError { get; } }

    public interface IField { object Value { get; set; } }

    public interface IFields { IField Item(ref object index); }

    public interface ISDOWorkspace
    {
        bool Connect(string dataPath, string userName, string password, string unique);
        void Disconnect();
        object CreateObject(string name);
        object CreateCustomerAddress();
        object CreateSupplierAddress();
        object CreateCustomerAddresses();
        object CreateSupplierAddresses();
    }

    public interface ISalesRecord
    {
        IFields Fields { get; }
        bool AddNew(); bool Edit(); bool Find(bool partial); bool CancelUpdate(); bool Update(); bool Remove();
    }

    public interface IPurchaseRecord
    {
        IFields Fields { get; }
        bool AddNew(); bool Edit(); bool Find(bool partial); bool CancelUpdate(); bool Update(); bool Remove();
    }

    public interface IInvoiceRecord { IFields Fields { get; } bool Edit(); bool Find(bool partial); bool CancelUpdate(); bool Update(); }

    public interface IPopRecord { IFields Fields { get; } bool Edit(); bool Find(bool partial); bool CancelUpdate(); bool Update(); }

    public interface IHeaderData
    {
        IFields Fields { get; }
        bool Read(int recordNumber);
        bool FindFirst(object field, object value);
        bool FindNext(object field, object value);
    }

    public interface ISplitData { IFields Fields { get; } bool Read(int recordNumber); bool Write(int recordNumber); }

    public interface ISplits { ISplitData Add(ref object index); }

    public interface ITransactionPost
    {
        IHeaderData Header { get; }
        ISplits Items { get; }
        int PostingNumber { get; }
        bool Update();
        bool IsPostable();
        bool CanBeAllocated(ISplitData first, ISplitData second);
        bool AllocatePayment(int invoiceSplit, int paymentSplit, double amount, System.DateTime date);
    }

    public interface IDocumentLink { bool Load(ref object transactionId); string DocumentLink { get; set; } int TransactionID { get; set; } bool Update(); }

    public interface IDocLinkInvOrder { bool Load(ref object number, ref object ledgerId); int Number { get; set; } long LedgerID { get; set; } string DocumentLink { get; set; } bool Update(); }

    public interface IDocLinkContactHistory
    {
        bool Load(ref object uniqueId, ref object salPur, ref object refn);
        object UniqueID { get; set; }
        object SalPur { get; set; }
        object Refn { get; set; }
        string DocumentLink { get; set; }
        bool Update();
    }

    public interface IContactHistory { bool Load(ref object uniqueId); int HasExternalLink { get; set; } bool Update(); }

    public interface ICustomerAddress
    {
        bool Load(ref object accountRef, ref object index);
        AddressTypes AddressType { get; set; }
        string Description { get; set; }
        string Name { get; set; }
        bool Update();
        bool Delete();
    }

    public interface ISupplierAddress
    {
        bool Load(ref object accountRef, ref object index);
        AddressTypes AddressType { get; set; }
        string Description { get; set; }
        string Name { get; set; }
        bool Update();
        bool Delete();
    }

    public interface ICustomerAddresses { int Count { get; } }

    public interface ISupplierAddresses { int Count { get; } }
}
