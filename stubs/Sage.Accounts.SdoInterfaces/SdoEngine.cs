// Stand-in for the accounts program's SDO COM server (SDOEngine.24): a working engine whose objects read and
// write the company's data, the stand-in accounts database (stubs/AccountsData) that the ODBC queries read.
// A workspace opens the company at its data path (the ACCDATA folder holding accounts.db) through the
// SQLite ODBC driver. Written from what 024 calls: the ledger, invoice and order records, the audit
// header/splits, posting and allocating transactions, contact addresses and document links.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Sage.Accounts.SdoInterfaces
{
    public class SdoEngine : ISDOEngine, IWorkspaces
    {
        internal readonly SdoError Error = new SdoError();
        public IWorkspaces Workspaces => this;
        public ISDOError LastError => Error;
        public object Add(object name) => new SdoWorkspace(this);
    }

    public class SdoError : ISDOError
    {
        public ErrorCode Code { get; private set; }
        public string Text { get; private set; } = "";

        internal bool Fail(string text)
        {
            Code = (ErrorCode)1;
            Text = text;
            return false;
        }

        internal void Clear()
        {
            Code = ErrorCode.SDO_ENGINE_ERROR_CODE_NONE;
            Text = "";
        }
    }

    public class SdoWorkspace : ISDOWorkspace
    {
        internal readonly SdoEngine Engine;
        internal OdbcConnection Db;

        public SdoWorkspace(SdoEngine engine)
        {
            Engine = engine;
        }

        /// <summary>
        /// The user name, password and unique arguments are ignored here: any values connect once
        /// accounts.db exists at the data path, whereas the accounts program's own engine checks
        /// the logon against the company's users and refuses a wrong one.
        /// </summary>
        public bool Connect(string dataPath, string userName, string password, string unique)
        {
            Engine.Error.Clear();
            string file = Path.Combine(dataPath ?? "", "accounts.db");
            if (!File.Exists(file))
                return Engine.Error.Fail("No company data found at " + dataPath);
            Db = new OdbcConnection("Driver=SQLite3;Database=" + file);
            Db.Open();
            return true;
        }

        public void Disconnect()
        {
            Db?.Dispose();
            Db = null;
        }

        // Each new object starts with no error pending from an earlier one.
        public object CreateObject(string name)
        {
            Engine.Error.Clear();
            switch (name.ToUpperInvariant())
            {
                case "SALESRECORD": return new SalesRecord(this);
                case "PURCHASERECORD": return new PurchaseRecord(this);
                case "INVOICERECORD": return new InvoiceRecord(this);
                case "POPRECORD": return new PopRecord(this);
                case "HEADERDATA": return new HeaderData(this);
                case "SPLITDATA": return new SplitData(this);
                case "TRANSACTIONPOST": return new TransactionPost(this);
                case "DOCUMENTLINK": return new DocumentLinkRecord(this);
                case "DOCLINKINVORDER": return new DocLinkInvOrder(this);
                case "DOCLINKCONTACTHISTORY": return new DocLinkContactHistory(this);
                case "CONTACTHISTORY": return new ContactHistory(this);
            }
            throw new COMException("Unknown object " + name);
        }

        public object CreateCustomerAddress() => Clear() ?? new Address(this, "SALES_LEDGER", "CUSTOMER_ADDRESS");
        public object CreateSupplierAddress() => Clear() ?? new Address(this, "PURCHASE_LEDGER", "SUPPLIER_ADDRESS");
        public object CreateCustomerAddresses() => Clear() ?? new Addresses(this, "CUSTOMER_ADDRESS");
        public object CreateSupplierAddresses() => Clear() ?? new Addresses(this, "SUPPLIER_ADDRESS");

        internal bool Fail(string text) => Engine.Error.Fail(text);

        private object Clear()
        {
            Engine.Error.Clear();
            return null;
        }

        // Runs SQL with ? parameters; returns the rows as name → value maps.
        internal List<Dictionary<string, object>> Query(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            using (var reader = command.ExecuteReader())
            {
                var rows = new List<Dictionary<string, object>>();
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
                return rows;
            }
        }

        internal int Execute(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
                return command.ExecuteNonQuery();
        }

        internal object Scalar(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            {
                var value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        private OdbcCommand Command(string sql, object[] values)
        {
            if (Db == null) throw new COMException("The workspace is not connected");
            var command = new OdbcCommand(sql, Db);
            foreach (var value in values)
                command.Parameters.AddWithValue("p" + command.Parameters.Count, Plain(value) ?? DBNull.Value);
            return command;
        }

        internal static object Plain(object value)
        {
            switch (value)
            {
                case char c: return c.ToString();
                case bool b: return b ? 1 : 0;
                case float f: return (double)f;
                case DateTime d: return d.ToString("yyyy-MM-dd");
                default: return value;
            }
        }

        internal string[] Columns(string table)
            => Query("PRAGMA table_info(" + table + ")").Select(r => r["name"].ToString()).ToArray();

        internal int Next(string table, string key) => Convert.ToInt32(Scalar($"SELECT COALESCE(MAX({key}), 0) + 1 FROM {table}"));
    }

    /// <summary>The fields of one row: the table's columns, those written since loading marked dirty.</summary>
    public class Fields : IFields
    {
        internal readonly Dictionary<string, Field> Items = new Dictionary<string, Field>(StringComparer.OrdinalIgnoreCase);

        internal Fields(IEnumerable<string> columns)
        {
            foreach (var column in columns)
                Items[column] = new Field();
        }

        public IField Item(ref object index)
        {
            if (!Items.TryGetValue(index.ToString(), out Field field))
                throw new COMException("Field not found: " + index);
            return field;
        }

        [System.Runtime.CompilerServices.IndexerName("FieldValue")]
        internal object this[string name]
        {
            get => Items[name].Value;
            set => Items[name].Value = value;
        }

        internal void Load(Dictionary<string, object> row)
        {
            foreach (var item in Items)
            {
                item.Value.Stored = row.TryGetValue(item.Key, out object value) ? value : null;
                item.Value.Dirty = false;
            }
        }

        internal void Clear() => Load(new Dictionary<string, object>());

        internal List<KeyValuePair<string, object>> Dirty()
            => Items.Where(i => i.Value.Dirty).Select(i => new KeyValuePair<string, object>(i.Key, i.Value.Value)).ToList();
    }

    public class Field : IField
    {
        internal object Stored;
        internal bool Dirty;

        public object Value
        {
            get => Stored;
            set { Stored = Unwrap(value); Dirty = true; }
        }

        // A value wrapping a plain one (as a JSON value does) is stored as the plain value it holds.
        static object Unwrap(object value)
            => value is IConvertible c && !(value.GetType().IsPrimitive || value is string || value is DateTime || value is decimal || value is Enum)
                && c.GetTypeCode() != TypeCode.Object && c.GetTypeCode() != TypeCode.DBNull
                ? (c.GetTypeCode() == TypeCode.Empty ? null : Convert.ChangeType(value, c.GetTypeCode())) : value;
    }

    public class SalesRecord : TableRecord, ISalesRecord
    {
        internal SalesRecord(SdoWorkspace ws) : base(ws, "SALES_LEDGER", "ACCOUNT_REF") { }
    }

    public class PurchaseRecord : TableRecord, IPurchaseRecord
    {
        internal PurchaseRecord(SdoWorkspace ws) : base(ws, "PURCHASE_LEDGER", "ACCOUNT_REF") { }
    }

    public class InvoiceRecord : TableRecord, IInvoiceRecord
    {
        internal InvoiceRecord(SdoWorkspace ws) : base(ws, "INVOICE", "INVOICE_NUMBER") { }
    }

    public class PopRecord : TableRecord, IPopRecord
    {
        internal PopRecord(SdoWorkspace ws) : base(ws, "POP_ORDER", "ORDER_NUMBER") { }
    }

    /// <summary>A record of one table found by its key: sales/purchase ledger, invoice, purchase order.</summary>
    public abstract class TableRecord
    {
        readonly SdoWorkspace _ws;
        readonly string _table, _key;
        readonly Fields _fields;
        object _loadedKey;
        bool _adding, _editing;

        internal TableRecord(SdoWorkspace ws, string table, string key)
        {
            _ws = ws;
            _table = table;
            _key = key;
            _fields = new Fields(ws.Columns(table));
        }

        public IFields Fields => _fields;

        public bool AddNew()
        {
            _fields.Clear();
            _adding = true;
            _editing = false;
            return true;
        }

        public bool Edit()
        {
            _editing = true;
            return true;
        }

        public bool Find(bool partial)
        {
            object key = _fields[_key];
            var rows = partial
                ? _ws.Query($"SELECT * FROM {_table} WHERE {_key} LIKE ? ORDER BY {_key}", key + "%")
                : _ws.Query($"SELECT * FROM {_table} WHERE {_key} = ?", key);
            if (rows.Count == 0) return _ws.Fail($"{_table}: no record {key}");
            _fields.Load(rows[0]);
            _loadedKey = rows[0][_key];
            return true;
        }

        public bool CancelUpdate()
        {
            _adding = _editing = false;
            return true;
        }

        public bool Update()
        {
            var dirty = _fields.Dirty();
            if (_adding)
            {
                object key = _fields[_key];
                if (key == null || key.ToString().Length == 0) return _ws.Fail($"{_table}: {_key} is required");
                if (_ws.Query($"SELECT {_key} FROM {_table} WHERE {_key} = ?", key).Count > 0)
                    return _ws.Fail($"{_table}: {key} already exists");
                foreach (var d in Defaults(_table).Where(d => !dirty.Any(x => x.Key == d.Key)))
                    dirty.Add(d);
                _ws.Execute($"INSERT INTO {_table} ({string.Join(", ", dirty.Select(d => d.Key))}) VALUES ({string.Join(", ", dirty.Select(d => "?"))})",
                    dirty.Select(d => d.Value).ToArray());
                _loadedKey = key;
            }
            else
            {
                if (!_editing || _loadedKey == null) return _ws.Fail($"{_table}: the record is not being edited");
                if (dirty.Count > 0)
                    _ws.Execute($"UPDATE {_table} SET {string.Join(", ", dirty.Select(d => d.Key + " = ?"))} WHERE {_key} = ?",
                        dirty.Select(d => d.Value).Concat(new[] { _loadedKey }).ToArray());
            }
            _adding = _editing = false;
            foreach (var field in _fields.Items.Values) field.Dirty = false;
            return true;
        }

        public bool Remove()
        {
            if (_loadedKey == null) return _ws.Fail($"{_table}: no record found to remove");
            return _ws.Execute($"DELETE FROM {_table} WHERE {_key} = ?", _loadedKey) == 1;
        }

        // What a new ledger record starts with when the caller does not say.
        static IEnumerable<KeyValuePair<string, object>> Defaults(string table)
        {
            if (table.EndsWith("_LEDGER"))
            {
                foreach (var column in new[] { "ACCOUNT_ON_HOLD", "INACTIVE_FLAG", "ACCOUNT_STATUS", "CREDIT_LIMIT", "FOREIGN_BALANCE" })
                    yield return new KeyValuePair<string, object>(column, 0);
                yield return new KeyValuePair<string, object>("CURRENCY", 1);
            }
        }
    }

    /// <summary>An audit trail header: read by number, found by a field's value.</summary>
    public class HeaderData : IHeaderData
    {
        readonly SdoWorkspace _ws;
        internal readonly Fields Values;
        List<int> _found = new List<int>();
        int _at;

        internal HeaderData(SdoWorkspace ws)
        {
            _ws = ws;
            Values = new Fields(ws.Columns("AUDIT_HEADER"));
        }

        public IFields Fields => Values;

        public bool Read(int recordNumber)
        {
            var rows = _ws.Query("SELECT * FROM AUDIT_HEADER WHERE HEADER_NUMBER = ?", recordNumber);
            if (rows.Count == 0) return _ws.Fail("No audit header " + recordNumber);
            Values.Load(rows[0]);
            return true;
        }

        public bool FindFirst(object field, object value)
        {
            if (!Values.Items.ContainsKey(field.ToString())) throw new COMException("Field not found: " + field);
            _found = _ws.Query($"SELECT HEADER_NUMBER FROM AUDIT_HEADER WHERE {field} = ? ORDER BY HEADER_NUMBER", value)
                .Select(r => Convert.ToInt32(r["HEADER_NUMBER"])).ToList();
            _at = -1;
            return FindNext(field, value);
        }

        public bool FindNext(object field, object value) => ++_at < _found.Count && Read(_found[_at]);
    }

    /// <summary>An audit trail split: read and written back by number.</summary>
    public class SplitData : ISplitData
    {
        readonly SdoWorkspace _ws;
        internal readonly Fields Values;
        internal TransactionPost Owner;

        internal SplitData(SdoWorkspace ws)
        {
            _ws = ws;
            Values = new Fields(ws.Columns("AUDIT_SPLIT"));
        }

        public IFields Fields => Values;

        public bool Read(int recordNumber)
        {
            var rows = _ws.Query("SELECT * FROM AUDIT_SPLIT WHERE SPLIT_NUMBER = ?", recordNumber);
            if (rows.Count == 0) return _ws.Fail("No audit split " + recordNumber);
            Values.Load(rows[0]);
            return true;
        }

        public bool Write(int recordNumber)
        {
            var dirty = Values.Dirty();
            if (dirty.Count > 0 && _ws.Execute($"UPDATE AUDIT_SPLIT SET {string.Join(", ", dirty.Select(d => d.Key + " = ?"))} WHERE SPLIT_NUMBER = ?",
                    dirty.Select(d => d.Value).Concat(new object[] { recordNumber }).ToArray()) != 1)
                return _ws.Fail("No audit split " + recordNumber);
            foreach (var field in Values.Items.Values) field.Dirty = false;
            return true;
        }
    }

    /// <summary>Posts a transaction: its header and splits become audit trail rows.</summary>
    public class TransactionPost : ITransactionPost, ISplits
    {
        static readonly string[] SalesTypes = { "SI", "SC", "SR", "SA", "SP", "SD" };
        static readonly string[] PurchaseTypes = { "PI", "PC", "PP", "PA", "PR", "PD" };
        static readonly string[] BankTypes = { "BR", "BP", "CP", "CR", "VP", "VR" };
        static readonly string[] NominalTypes = { "JD", "JC" };
        readonly SdoWorkspace _ws;
        readonly HeaderData _header;
        readonly List<SplitData> _splits = new List<SplitData>();

        internal TransactionPost(SdoWorkspace ws)
        {
            _ws = ws;
            _header = new HeaderData(ws);
        }

        public IHeaderData Header => _header;
        public ISplits Items => this;
        public int PostingNumber { get; private set; }

        public ISplitData Add(ref object index)
        {
            var split = new SplitData(_ws) { Owner = this };
            _splits.Add(split);
            return split;
        }

        string Type => _header.Values["TYPE"]?.ToString();

        public bool IsPostable()
        {
            string type = Type, account = _header.Values["ACCOUNT_REF"]?.ToString(), bank = _header.Values["BANK_CODE"]?.ToString();
            if (type == null) return _ws.Fail("The transaction has no type");
            if (SalesTypes.Contains(type) && !Exists("SALES_LEDGER", "ACCOUNT_REF", account))
                return _ws.Fail($"Customer account {account} not found");
            if (PurchaseTypes.Contains(type) && !Exists("PURCHASE_LEDGER", "ACCOUNT_REF", account))
                return _ws.Fail($"Supplier account {account} not found");
            if (BankTypes.Contains(type) && !Exists("BANK", "ACCOUNT_REF", bank))
                return _ws.Fail($"Bank account {bank} not found");
            if (!SalesTypes.Concat(PurchaseTypes).Concat(BankTypes).Concat(NominalTypes).Contains(type))
                return _ws.Fail($"Unknown transaction type {type}");
            if (_splits.Count == 0) return _ws.Fail("The transaction has no splits");
            foreach (var split in _splits)
                if (!Exists("NOMINAL_LEDGER", "ACCOUNT_REF", split.Values["NOMINAL_CODE"]?.ToString()))
                    return _ws.Fail($"Nominal account {split.Values["NOMINAL_CODE"]} not found");
            return true;
        }

        bool Exists(string table, string key, string value)
            => value != null && _ws.Query($"SELECT {key} FROM {table} WHERE {key} = ?", value).Count > 0;

        public bool Update()
        {
            if (PostingNumber != 0) return _ws.Fail("The transaction is already posted");
            if (!IsPostable()) return false;
            var h = _header.Values;
            int header = _ws.Next("AUDIT_HEADER", "HEADER_NUMBER"), first = _ws.Next("AUDIT_SPLIT", "SPLIT_NUMBER");
            double net = 0, tax = 0;
            foreach (var column in new[] { "INV_REF", "DETAILS" })
                if (h[column] == null) h[column] = "";
            for (int i = 0; i < _splits.Count; i++)
            {
                var s = _splits[i].Values;
                int number = first + i;
                s["SPLIT_NUMBER"] = number;
                s["HEADER_NUMBER"] = header;
                s["TRAN_NUMBER"] = number;
                s["NEXT_SPLIT"] = i + 1 < _splits.Count ? number + 1 : 0;
                foreach (var column in new[] { "TYPE", "DATE", "DUE_DATE", "DETAILS" })
                    if (s[column] == null) s[column] = h[column];
                // Unset: no department, project or cost code; tax code 9 (outside the scope of VAT).
                foreach (var column in new[] { "DEPT_NUMBER", "PROJECT_ID", "COST_CODE_ID" })
                    if (s[column] == null) s[column] = 0;
                if (s["TAX_CODE_ID"] == null) s["TAX_CODE_ID"] = "9";
                double splitNet = Convert.ToDouble(s["NET_AMOUNT"] ?? 0.0), splitTax = Convert.ToDouble(s["TAX_AMOUNT"] ?? 0.0);
                s["NET_AMOUNT"] = splitNet;
                s["TAX_AMOUNT"] = splitTax;
                s["AMOUNT_PAID"] = 0.0;
                s["OUTSTANDING"] = splitNet + splitTax;
                s["PAID_FLAG"] = "N";
                s["DELETED_FLAG"] = 0;
                net += splitNet;
                tax += splitTax;
            }
            h["HEADER_NUMBER"] = header;
            h["NET_AMOUNT"] = net;
            h["TAX_AMOUNT"] = tax;
            if (h["FOREIGN_GROSS"] == null) h["FOREIGN_GROSS"] = net + tax;
            h["OUTSTANDING"] = net + tax;
            h["PAID_FLAG"] = "N";
            h["DELETED_FLAG"] = 0;
            h["FIRST_SPLIT"] = first;
            h["LAST_SPLIT"] = first + _splits.Count - 1;
            if (h["CURRENCY"] == null) h["CURRENCY"] = 1;
            using (var transaction = _ws.Db.BeginTransaction())
            {
                Insert("AUDIT_HEADER", h, transaction);
                foreach (var split in _splits) Insert("AUDIT_SPLIT", split.Values, transaction);
                transaction.Commit();
            }
            PostingNumber = header;
            return true;
        }

        void Insert(string table, Fields fields, OdbcTransaction transaction)
        {
            var set = fields.Items.Where(i => i.Value.Value != null).ToList();
            using (var command = new OdbcCommand($"INSERT INTO {table} ({string.Join(", ", set.Select(i => i.Key))}) VALUES ({string.Join(", ", set.Select(i => "?"))})", _ws.Db, transaction))
            {
                foreach (var item in set)
                    command.Parameters.AddWithValue("p" + command.Parameters.Count, SdoWorkspace.Plain(item.Value.Value));
                command.ExecuteNonQuery();
            }
            foreach (var field in fields.Items.Values) field.Dirty = false;
        }

        // An invoice and a payment (or credit) of the same customer or supplier.
        public bool CanBeAllocated(ISplitData first, ISplitData second)
        {
            var a = (first as SplitData)?.Owner;
            var b = (second as SplitData)?.Owner;
            if (a == null || b == null) return _ws.Fail("Only splits of transactions being posted can be checked");
            string account = a._header.Values["ACCOUNT_REF"]?.ToString();
            if (account == null || account != b._header.Values["ACCOUNT_REF"]?.ToString())
                return _ws.Fail("The transactions are not for the same account");
            string x = a.Type, y = b.Type;
            bool Pair(string invoice, string payments) => (x == invoice && payments.Contains(y)) || (y == invoice && payments.Contains(x));
            return Pair("SI", "SR SA SC") || Pair("PI", "PP PA PC") || _ws.Fail($"{x} and {y} cannot be allocated together");
        }

        // Allocates amount of the payment split against the invoice split: usage rows both ways, and the
        // paid amounts, outstanding balances and paid flags of both splits and headers.
        public bool AllocatePayment(int invoiceSplit, int paymentSplit, double amount, DateTime date)
        {
            var rows = _ws.Query("SELECT SPLIT_NUMBER, HEADER_NUMBER, OUTSTANDING FROM AUDIT_SPLIT WHERE SPLIT_NUMBER IN (?, ?)", invoiceSplit, paymentSplit);
            if (rows.Count != 2) return _ws.Fail("Both splits must exist");
            if (amount <= 0 || rows.Any(r => Math.Abs(Convert.ToDouble(r["OUTSTANDING"] ?? 0.0)) + 0.005 < amount))
                return _ws.Fail($"{amount} is more than is outstanding");
            int usage = _ws.Next("AUDIT_USAGE", "USAGE_NUMBER");
            using (var transaction = _ws.Db.BeginTransaction())
            {
                Run("INSERT INTO AUDIT_USAGE (USAGE_NUMBER, SPLIT_NUMBER, SPLIT_CROSSREF, AMOUNT, DATE) VALUES (?, ?, ?, ?, ?)", transaction,
                    usage, invoiceSplit, paymentSplit, amount, date.ToString("yyyy-MM-dd"));
                Run("INSERT INTO AUDIT_USAGE (USAGE_NUMBER, SPLIT_NUMBER, SPLIT_CROSSREF, AMOUNT, DATE) VALUES (?, ?, ?, ?, ?)", transaction,
                    usage + 1, paymentSplit, invoiceSplit, -amount, date.ToString("yyyy-MM-dd"));
                foreach (var row in rows)
                {
                    Run("UPDATE AUDIT_SPLIT SET AMOUNT_PAID = AMOUNT_PAID + ?, OUTSTANDING = OUTSTANDING - ? * (CASE WHEN OUTSTANDING < 0 THEN -1 ELSE 1 END) WHERE SPLIT_NUMBER = ?",
                        transaction, amount, amount, row["SPLIT_NUMBER"]);
                    Run("UPDATE AUDIT_SPLIT SET PAID_FLAG = CASE WHEN ABS(OUTSTANDING) < 0.005 THEN 'Y' ELSE 'N' END WHERE SPLIT_NUMBER = ?", transaction, row["SPLIT_NUMBER"]);
                    Run("UPDATE AUDIT_HEADER SET OUTSTANDING = (SELECT SUM(OUTSTANDING) FROM AUDIT_SPLIT s WHERE s.HEADER_NUMBER = AUDIT_HEADER.HEADER_NUMBER), " +
                        "PAID_FLAG = (SELECT CASE WHEN ABS(SUM(OUTSTANDING)) < 0.005 THEN 'Y' ELSE 'N' END FROM AUDIT_SPLIT s WHERE s.HEADER_NUMBER = AUDIT_HEADER.HEADER_NUMBER) " +
                        "WHERE HEADER_NUMBER = ?", transaction, row["HEADER_NUMBER"]);
                }
                transaction.Commit();
            }
            return true;
        }

        void Run(string sql, OdbcTransaction transaction, params object[] values)
        {
            using (var command = new OdbcCommand(sql, _ws.Db, transaction))
            {
                foreach (var value in values) command.Parameters.AddWithValue("p" + command.Parameters.Count, value);
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>A row of a link table found by its key values; Update writes it whether it was there or not.</summary>
    public abstract class LinkRow
    {
        protected readonly SdoWorkspace Ws;
        readonly string _table;
        readonly string[] _keys;

        protected LinkRow(SdoWorkspace ws, string table, params string[] keys)
        {
            Ws = ws;
            _table = table;
            _keys = keys;
        }

        protected abstract object[] KeyValues { get; }

        protected Dictionary<string, object> Find(params object[] keys)
        {
            var rows = Ws.Query($"SELECT * FROM {_table} WHERE {string.Join(" AND ", _keys.Select(k => k + " = ?"))}", keys);
            return rows.FirstOrDefault();
        }

        protected bool Save(string column, object value)
        {
            var keys = KeyValues;
            if (keys.Any(k => k == null)) return Ws.Fail($"{_table}: the key is not set");
            Ws.Execute($"DELETE FROM {_table} WHERE {string.Join(" AND ", _keys.Select(k => k + " = ?"))}", keys);
            Ws.Execute($"INSERT INTO {_table} ({string.Join(", ", _keys)}, {column}) VALUES ({string.Join(", ", _keys.Select(k => "?"))}, ?)",
                keys.Concat(new[] { value }).ToArray());
            return true;
        }
    }

    /// <summary>The document linked to a posted transaction (by its transaction number).</summary>
    public class DocumentLinkRecord : LinkRow, IDocumentLink
    {
        internal DocumentLinkRecord(SdoWorkspace ws) : base(ws, "DOCUMENT_LINK", "TRANSACTION_ID") { }

        public string DocumentLink { get; set; }
        public int TransactionID { get; set; }
        protected override object[] KeyValues => new object[] { TransactionID == 0 ? null : (object)TransactionID };

        public bool Load(ref object transactionId)
        {
            var row = Find(Convert.ToInt32(transactionId));
            if (row == null) return false;
            TransactionID = Convert.ToInt32(row["TRANSACTION_ID"]);
            DocumentLink = row["DOCUMENT_LINK"]?.ToString();
            return true;
        }

        public bool Update() => Save("DOCUMENT_LINK", DocumentLink);
    }

    /// <summary>The document linked to an invoice or order (by its number and ledger).</summary>
    public class DocLinkInvOrder : LinkRow, IDocLinkInvOrder
    {
        internal DocLinkInvOrder(SdoWorkspace ws) : base(ws, "INVOICE_ORDER_LINK", "NUMBER", "LEDGER_ID") { }

        public int Number { get; set; }
        public long LedgerID { get; set; }
        public string DocumentLink { get; set; }
        protected override object[] KeyValues => new object[] { Number, LedgerID };

        public bool Load(ref object number, ref object ledgerId)
        {
            var row = Find(Convert.ToInt32(number), Convert.ToInt64(ledgerId));
            if (row == null) return false;
            Number = Convert.ToInt32(row["NUMBER"]);
            LedgerID = Convert.ToInt64(row["LEDGER_ID"]);
            DocumentLink = row["DOCUMENT_LINK"]?.ToString();
            return true;
        }

        public bool Update() => Save("DOCUMENT_LINK", DocumentLink);
    }

    /// <summary>The document linked to a contact history entry (letter, statement) of a customer or supplier.</summary>
    public class DocLinkContactHistory : LinkRow, IDocLinkContactHistory
    {
        internal DocLinkContactHistory(SdoWorkspace ws) : base(ws, "CONTACT_HISTORY_LINK", "UNIQUE_ID", "SAL_PUR", "REFN") { }

        public object UniqueID { get; set; }
        public object SalPur { get; set; }
        public object Refn { get; set; }
        public string DocumentLink { get; set; }
        protected override object[] KeyValues => new[] { UniqueID, SalPur?.ToString(), Refn };

        public bool Load(ref object uniqueId, ref object salPur, ref object refn)
        {
            var row = Find(Convert.ToInt32(uniqueId), salPur.ToString(), refn);
            if (row == null) return false;
            UniqueID = row["UNIQUE_ID"];
            SalPur = row["SAL_PUR"];
            Refn = row["REFN"];
            DocumentLink = row["DOCUMENT_LINK"]?.ToString();
            return true;
        }

        public bool Update() => Save("DOCUMENT_LINK", DocumentLink);
    }

    public class ContactHistory : IContactHistory
    {
        readonly SdoWorkspace _ws;
        object _id;

        internal ContactHistory(SdoWorkspace ws)
        {
            _ws = ws;
        }

        public int HasExternalLink { get; set; }

        public bool Load(ref object uniqueId)
        {
            var row = _ws.Query("SELECT UNIQUE_ID, HAS_EXTERNAL_LINK FROM CONTACT_HISTORY WHERE UNIQUE_ID = ?", uniqueId).FirstOrDefault();
            if (row == null) return _ws.Fail("No contact history entry " + uniqueId);
            _id = row["UNIQUE_ID"];
            HasExternalLink = Convert.ToInt32(row["HAS_EXTERNAL_LINK"] ?? 0);
            return true;
        }

        public bool Update()
            => _id != null ? _ws.Execute("UPDATE CONTACT_HISTORY SET HAS_EXTERNAL_LINK = ? WHERE UNIQUE_ID = ?", HasExternalLink, _id) == 1
                : _ws.Fail("No contact history entry loaded");
    }

    /// <summary>
    /// A customer's or supplier's address by its 1-based index: the first is the account's registered address
    /// (the ledger record's own contact details), the further ones are rows of the address table.
    /// LinkType, LinkId and Id take the payload's own keys for the address; they are not stored.
    /// </summary>
    public class Address : ICustomerAddress, ISupplierAddress
    {
        readonly SdoWorkspace _ws;
        readonly string _ledger, _table;
        string _account;
        int _index;
        bool _exists;

        internal Address(SdoWorkspace ws, string ledger, string table)
        {
            _ws = ws;
            _ledger = ledger;
            _table = table;
        }

        public AddressTypes AddressType { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string ContactName { get; set; }
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string Telephone { get; set; }
        public string Telephone2 { get; set; }
        public string Email { get; set; }
        public object LinkType { get; set; }
        public object LinkId { get; set; }
        public object Id { get; set; }

        public bool Load(ref object accountRef, ref object index)
        {
            _account = accountRef?.ToString();
            _index = Convert.ToInt32(index);
            var row = _index == 1
                ? _ws.Query($"SELECT {(int)AddressTypes.atRegistered} AS ADDRESS_TYPE, 'Registered Address' AS DESCRIPTION, NAME, CONTACT_NAME, ADDRESS_1, ADDRESS_5, TELEPHONE, TELEPHONE_2, E_MAIL FROM {_ledger} WHERE ACCOUNT_REF = ?", _account).FirstOrDefault()
                : _ws.Query($"SELECT * FROM {_table} WHERE ACCOUNT_REF = ? AND ADDRESS_INDEX = ?", _account, _index).FirstOrDefault();
            _exists = row != null;
            if (row == null) return _ws.Fail($"No address {_index} for {_account}");
            AddressType = (AddressTypes)Convert.ToInt32(row["ADDRESS_TYPE"] ?? 0);
            Description = row["DESCRIPTION"]?.ToString();
            Name = row["NAME"]?.ToString();
            ContactName = row["CONTACT_NAME"]?.ToString();
            Address1 = row["ADDRESS_1"]?.ToString();
            PostCode = row["ADDRESS_5"]?.ToString();
            Telephone = row["TELEPHONE"]?.ToString();
            Telephone2 = row["TELEPHONE_2"]?.ToString();
            Email = row["E_MAIL"]?.ToString();
            return true;
        }

        public bool Update()
        {
            if (_account == null || _index < 1) return _ws.Fail("No address loaded");
            if (_ws.Query($"SELECT ACCOUNT_REF FROM {_ledger} WHERE ACCOUNT_REF = ?", _account).Count == 0)
                return _ws.Fail($"No account {_account}");
            if (_index == 1)
                return _ws.Execute($"UPDATE {_ledger} SET NAME = ?, CONTACT_NAME = ?, ADDRESS_1 = ?, ADDRESS_5 = ?, TELEPHONE = ?, TELEPHONE_2 = ?, E_MAIL = ? WHERE ACCOUNT_REF = ?",
                    Name ?? "", ContactName ?? "", Address1 ?? "", PostCode ?? "", Telephone ?? "", Telephone2 ?? "", Email ?? "", _account) == 1;
            _ws.Execute($"DELETE FROM {_table} WHERE ACCOUNT_REF = ? AND ADDRESS_INDEX = ?", _account, _index);
            _ws.Execute($"INSERT INTO {_table} (ACCOUNT_REF, ADDRESS_INDEX, ADDRESS_TYPE, DESCRIPTION, NAME, CONTACT_NAME, ADDRESS_1, ADDRESS_5, TELEPHONE, TELEPHONE_2, E_MAIL) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                _account, _index, (int)AddressType, Description ?? "", Name ?? "", ContactName ?? "", Address1 ?? "", PostCode ?? "", Telephone ?? "", Telephone2 ?? "", Email ?? "");
            _exists = true;
            return true;
        }

        public bool Delete()
        {
            if (!_exists || _index == 1) return _ws.Fail("Only a loaded further address can be deleted");
            return _ws.Execute($"DELETE FROM {_table} WHERE ACCOUNT_REF = ? AND ADDRESS_INDEX = ?", _account, _index) == 1;
        }
    }

    /// <summary>A ledger's address slots: the registered one and the further ones up to the highest index in use
    /// (a new address takes the next index).</summary>
    public class Addresses : ICustomerAddresses, ISupplierAddresses
    {
        readonly SdoWorkspace _ws;
        readonly string _table;

        internal Addresses(SdoWorkspace ws, string table)
        {
            _ws = ws;
            _table = table;
        }

        public int Count => 1 + Convert.ToInt32(_ws.Scalar($"SELECT COALESCE(MAX(ADDRESS_INDEX), 1) - 1 FROM {_table}"));
    }
}
