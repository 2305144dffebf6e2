/*
 * Reads company accounting data over an already opened ODBC connection and builds a snapshot that
 * serialises to JSON. ODBCCompany.GetData drives the work: it runs one ODBCEntities subclass per
 * entity kind, and each one supplies an SQL query plus a factory that turns the current reader row
 * into an ODBCEntity with type, code, name, status and optional value. The collected entities
 * become one array, and then the lock date, financial year and base currency are read by their own
 * single-query classes. Every query runs only when the connection state is Open; otherwise the
 * results stay empty or null.
 */
using Sage.BankingCloud.Client.Models;
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Dynamic;
using Newtonsoft.Json;

namespace BankCloud
{
    /// <summary>
    /// ToString serialises the runtime object's public fields through Newtonsoft.Json and leaves
    /// out any field holding null. This is why the entity readers turn empty names and statuses
    /// into null: they then disappear from the output instead of appearing as empty strings.
    /// </summary>
    class ODBCSerialisable
    {
        public override string ToString() {
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            });
        }
    }

    /// <summary>
    /// Base for reading one kind of entity. A subclass gives the query text and the per-row
    /// conversion, and may override PreCheckSingleData to drop rows.
    /// </summary>
    abstract class ODBCEntities {
        /// <summary>
        /// Holds the converted ODBCEntity objects in row order. GetData appends without clearing,
        /// so a second call on the same instance adds every row again.
        /// </summary>
        public ArrayList accountsEntities;

        public ODBCEntities() {
            accountsEntities = new ArrayList();
        }

        public void GetData(OdbcConnection odbcConnection) {
            OdbcCommand odbcCommand = new OdbcCommand(GetQuery(), odbcConnection);
            OdbcDataReader reader;
            if (odbcConnection.State == System.Data.ConnectionState.Open) {
                reader = odbcCommand.ExecuteReader();
                // The first Read tests whether any row exists. An empty result adds nothing, and
                // the do-while then visits each remaining row exactly once.
                if (reader.Read()) {
                    do {
                        // The check receives the connection as well as the reader, so an override
                        // can run a further query while this reader is still positioned on the
                        // row.
                        if(PreCheckSingleData(odbcConnection, reader)) {
                            accountsEntities.Add(GetSingleData(reader));
                        }
                    } while (reader.Read());
                }
            }
        }

        public abstract string GetQuery();

        public abstract ODBCEntity GetSingleData(OdbcDataReader reader);

        /// <summary>
        /// By default every row is accepted.
        /// </summary>
        public virtual bool PreCheckSingleData(OdbcConnection odbcConnection, OdbcDataReader reader) {
            return true;
        }
    }

    class ODBCNominal : ODBCEntity {
        public override void GetData(OdbcDataReader reader) {
            int type;
            entityType = "nominal";
            entityCode = reader.GetString(reader.GetOrdinal("ACCOUNT_REF"));
            entityName = reader.GetString(reader.GetOrdinal("NAME"));
            entityValue = null;
            if(String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            // Maps ACCOUNT_TYPE to a status: 1 gives null, which is omitted from JSON; 2 gives
            // "Bank account"; 4 gives "Control account"; any other value gives "Undefined".
            // ODBCNominals excludes type 2 in its query, so the "Bank account" case is not reached
            // through that path.
            type = reader.GetInt32(reader.GetOrdinal("ACCOUNT_TYPE"));
            switch (type) {
                case 1:
                    entityStatus = null;
                    break;
                case 2:
                    entityStatus = "Bank account";
                    break;
                case 4:
                    entityStatus = "Control account";
                    break;
                default:
                    entityStatus = "Undefined";
                    break;
            }
        }
    }

    class ODBCNominals : ODBCEntities {
        public override string GetQuery() {
            // Keeps only active nominal accounts that are not of type 2.
            return "SELECT ACCOUNT_REF, NAME, ACCOUNT_TYPE FROM NOMINAL_LEDGER WHERE ACCOUNT_TYPE != 2 AND INACTIVE_FLAG = 0";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCNominal nominal = new ODBCNominal();
            nominal.GetData(reader);
            return nominal;
        }

        /// <summary>
        /// Rejects a nominal whose reference matches any of the company's special nominal columns.
        /// The check runs one cross-join query per candidate row and compares every column of the
        /// first returned row as a string, returning false on the first match. For example, if
        /// NOM_DEBTORS holds "1100", the nominal with ACCOUNT_REF "1100" is skipped. When the
        /// connection is closed, the query yields no row, or the row has no fields, the nominal is
        /// accepted.
        /// </summary>
        public override bool PreCheckSingleData(OdbcConnection odbcConnection, OdbcDataReader nominal) {
            string nominalRef = nominal.GetString(nominal.GetOrdinal("ACCOUNT_REF"));
            OdbcCommand specialNominals = new OdbcCommand("SELECT COMPANY.NOM_CREDITORS, COMPANY.NOM_DEBTORS, COMPANY.NOM_TAX_PURCHASE, COMPANY.NOM_TAX_SALES, CIS_SETTINGS.CITB_LEVY_NOMINAL, CIS_SETTINGS.CONTROL_NOMINAL, CIS_SETTINGS.LABOUR_NOMINAL, CIS_SETTINGS.MATERIALS_NOMINAL, CIS_SETTINGS.OTHER_NONTAXABLE_NOMINAL, CIS_SETTINGS.OTHER_TAXABLE_NOMINAL, CIS_SETTINGS.TAX_LIABILITY_NOMINAL FROM CIS_SETTINGS CIS_SETTINGS, COMPANY COMPANY", odbcConnection);
            int i;
            OdbcDataReader reader;
            if (odbcConnection.State == System.Data.ConnectionState.Open) {
                reader = specialNominals.ExecuteReader();
                if (reader.Read()) {
                    i = 0;
                    // This guard keeps GetString(0) from being called on a result that has no
                    // columns.
                    if (0 < reader.FieldCount) {
                        do {
                            if (reader.GetString(i) == nominalRef) {
                                return false;
                            }
                            ++i;
                        } while (i < reader.FieldCount);
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Shared reading for customer and supplier rows. It builds a comma-separated status from the
    /// on-hold, base-currency and inactive flags.
    /// </summary>
    abstract class ODBCTrader : ODBCEntity {
        protected void GetTraderData(OdbcDataReader reader) {
            string status = null;
            string statusPrepend;
            int accSupplier;
            int accHold;
            int base_cur;
            int inactive;
            entityCode = reader.GetString(reader.GetOrdinal("ACCOUNT_REF"));
            entityName = reader.GetString(reader.GetOrdinal("NAME"));
            entityValue = null;
            accHold = reader.GetInt32(reader.GetOrdinal("ACCOUNT_ON_HOLD"));
            inactive = reader.GetInt32(reader.GetOrdinal("INACTIVE_FLAG"));
            base_cur = reader.GetInt32(reader.GetOrdinal("BASE_CURRENCY"));
            if (accHold != 0) {
                status = "On hold";
            }
            entityStatus = status;
            // A separator goes between "On hold" and "Not base currency" only when both parts are
            // present. Concatenating a null status yields "", so a row that is not on hold starts
            // from an empty string.
            if (accHold != 0 && base_cur == 0) {
                statusPrepend = ", ";
            } else {
                statusPrepend = "";
            }
            entityStatus = status + statusPrepend;
            // Customer and supplier queries keep only rows where BASE_CURRENCY = 1, so through
            // those paths this part is always empty.
            if (base_cur == 0) {
                status = "Not base currency";
            } else {
                status = "";
            }
            entityStatus = entityStatus + status;
            // A separator goes before "Inactive" only when an earlier part was written. For
            // example, with on hold = 1, base currency = 1 and inactive = 1 the status is "On
            // hold, Inactive"; with only inactive set it is just "Inactive".
            if ((base_cur == 0 || accHold != 0) && inactive != 0) {
                statusPrepend = ", ";
            } else {
                statusPrepend = "";
            }
            entityStatus = entityStatus + statusPrepend;
            if (inactive != 0) {
                status = "Inactive";
            } else {
                status = "";
            }
            entityStatus = entityStatus + status;
            if (String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            // When no flag is set the status is "", which becomes null so the field is dropped
            // from JSON.
            if (String.IsNullOrEmpty(entityStatus)) {
                entityStatus = null;
            }
        }
    }

    /// <summary>
    /// The entity type must be set here because GetTraderData fills every other field except the
    /// type.
    /// </summary>
    class ODBCCustomer : ODBCTrader {
        public override void GetData(OdbcDataReader reader) {
            entityType = "customer";
            GetTraderData(reader);
        }
    }

    class ODBCSupplier : ODBCTrader {
        public override void GetData(OdbcDataReader reader) {
            entityType = "supplier";
            GetTraderData(reader);
        }
    }

    class ODBCCustomers : ODBCEntities {
        public override string GetQuery() {
            // The join on CURRENCY.NUMBER supplies each sales account's BASE_CURRENCY flag, and
            // the filter keeps only accounts in the base currency.
            return "SELECT SALES_LEDGER.ACCOUNT_REF, SALES_LEDGER.NAME, SALES_LEDGER.ACCOUNT_ON_HOLD, SALES_LEDGER.INACTIVE_FLAG, CURRENCY.BASE_CURRENCY, SALES_LEDGER.CURRENCY, CURRENCY.NUMBER FROM SALES_LEDGER INNER JOIN CURRENCY ON (CURRENCY.NUMBER = SALES_LEDGER.CURRENCY) WHERE CURRENCY.BASE_CURRENCY = 1";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCCustomer customer = new ODBCCustomer();
            customer.GetData(reader);
            return customer;
        }
    }

    class ODBCSuppliers : ODBCEntities {
        public override string GetQuery() {
            // This mirrors the customer query against the purchase ledger: only suppliers in the
            // base currency are returned.
            return "SELECT PURCHASE_LEDGER.ACCOUNT_REF, PURCHASE_LEDGER.NAME, PURCHASE_LEDGER.ACCOUNT_ON_HOLD, PURCHASE_LEDGER.INACTIVE_FLAG, CURRENCY.BASE_CURRENCY, PURCHASE_LEDGER.CURRENCY, CURRENCY.NUMBER FROM PURCHASE_LEDGER INNER JOIN CURRENCY ON (CURRENCY.NUMBER = PURCHASE_LEDGER.CURRENCY) WHERE CURRENCY.BASE_CURRENCY = 1";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCSupplier supplier = new ODBCSupplier();
            supplier.GetData(reader);
            return supplier;
        }
    }

    /// <summary>
    /// The code comes from REFERENCE and the name from NAME, with an empty name turned into null.
    /// Status and value are always null.
    /// </summary>
    class ODBCDepartment : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "department";
            entityCode = reader.GetString(reader.GetOrdinal("REFERENCE"));
            entityName = reader.GetString(reader.GetOrdinal("NAME"));
            if (String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            entityStatus = null;
            entityValue = null;
        }
    }

    class ODBCDepartments : ODBCEntities {
        public override string GetQuery() {
            return "SELECT REFERENCE, NAME FROM DEPARTMENT";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCDepartment department = new ODBCDepartment();
            department.GetData(reader);
            return department;
        }
    }

    class ODBCProject : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "project";
            entityCode = reader.GetString(reader.GetOrdinal("REFERENCE"));
            entityName = reader.GetString(reader.GetOrdinal("NAME"));
            if (String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            entityStatus = null;
            entityValue = null;
        }
    }

    class ODBCProjects : ODBCEntities {
        public override string GetQuery() {
            // Rows with STATUS_ID 3 or 4 are left out.
            return "SELECT REFERENCE, NAME FROM PROJECT WHERE STATUS_ID != 3 AND STATUS_ID != 4";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCProject project = new ODBCProject();
            project.GetData(reader);
            return project;
        }
    }

    /// <summary>
    /// Same shape as departments, except the name is taken from the DESCRIPTION column.
    /// </summary>
    class ODBCCostCode : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "cost code";
            entityCode = reader.GetString(reader.GetOrdinal("REFERENCE"));
            entityName = reader.GetString(reader.GetOrdinal("DESCRIPTION"));
            if (String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            entityStatus = null;
            entityValue = null;
        }
    }

    class ODBCCostCodes : ODBCEntities {
        public override string GetQuery() {
            return "SELECT REFERENCE, DESCRIPTION FROM PROJECT_COST_CODE";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCCostCode costCode = new ODBCCostCode();
            costCode.GetData(reader);
            return costCode;
        }
    }

    class ODBCFund : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "fund";
            // The integer FUND_ID is turned into text so that every entity exposes a string code.
            entityCode = reader.GetInt32(reader.GetOrdinal("FUND_ID")).ToString();
            entityName = reader.GetString(reader.GetOrdinal("DESCRIPTION"));
            if (String.IsNullOrEmpty(entityName)) {
                entityName = null;
            }
            entityStatus = null;
            entityValue = null;
        }
    }

    class ODBCFunds : ODBCEntities {
        public override string GetQuery() {
            return "SELECT FUND_ID, DESCRIPTION FROM FUND";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCFund fund = new ODBCFund();
            fund.GetData(reader);
            return fund;
        }
    }

    class ODBCTaxCode : ODBCEntity
    {
        /// <summary>
        /// A VAT tax code carries its rate in entityValue. The name and status stay null, so only
        /// type, code and value reach JSON.
        /// </summary>
        public override void GetData(OdbcDataReader reader) {
            entityType = "tax code";
            entityCode = reader.GetString(reader.GetOrdinal("TAX_CODE"));
            entityName = null;
            entityStatus = null;
            entityValue = reader.GetDouble(reader.GetOrdinal("TAX_RATE"));
        }
    }

    class ODBCTaxCodes : ODBCEntities {
        public override string GetQuery() {
            // Only codes with VAT_INCLUDE = 1 are read.
            return "SELECT TAX_CODE.TAX_CODE, TAX_CODE.TAX_RATE FROM TAX_CODE WHERE VAT_INCLUDE = 1";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCTaxCode taxCode = new ODBCTaxCode();
            taxCode.GetData(reader);
            return taxCode;
        }
    }

    class ODBCVatScheme : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "vat scheme";
            int vatCode = reader.GetInt32(reader.GetOrdinal("VAT_CASH"));
            entityCode = vatCode.ToString();
            // Maps the VAT_CASH number to a scheme name while keeping the number itself as the
            // code. For example, 2 gives code "2" and name "Flat Rate - Invoice Based"; any value
            // outside 0 to 4 gives "No VAT scheme".
            switch (vatCode) {
                case 0:
                    entityName = "Standard VAT";
                    break;
                case 1:
                    entityName = "VAT Cash Accounting (UK)";
                    break;
                case 2:
                    entityName = "Flat Rate - Invoice Based";
                    break;
                case 3:
                    entityName = "Flat Rate - Cash Based";
                    break;
                case 4:
                    entityName = "VAT Cash Accounting (Ireland)";
                    break;
                default:
                    entityName = "No VAT scheme";
                    break;
            }
            entityStatus = null;
            entityValue = null;
        }
    }

    class ODBCVatSchemes : ODBCEntities {
        public override string GetQuery() {
            // One VAT scheme entity is produced per COMPANY row.
            return "SELECT VAT_CASH FROM COMPANY";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCVatScheme vatScheme = new ODBCVatScheme();
            vatScheme.GetData(reader);
            return vatScheme;
        }
    }

    class ODBCNonVatTaxCode : ODBCEntity
    {
        public override void GetData(OdbcDataReader reader) {
            entityType = "tax code";
            // Prefixes "T" to the stored code, so "9" becomes "T9". The entity type is the same
            // "tax code" used by the VAT tax codes.
            entityCode = "T" + reader.GetString(reader.GetOrdinal("NON_VAT_TAX_CODE"));
            entityName = null;
            entityStatus = null;
            entityValue = reader.GetDouble(reader.GetOrdinal("TAX_RATE"));
        }
    }

    class ODBCNonVatTaxCodes : ODBCEntities {
        public override string GetQuery() {
            // The company's NON_VAT_TAX_CODE is joined to TAX_CODE_ID to fetch the matching rate.
            return "SELECT COMPANY.NON_VAT_TAX_CODE, TAX_CODE.TAX_RATE FROM COMPANY COMPANY, TAX_CODE TAX_CODE WHERE COMPANY.NON_VAT_TAX_CODE = TAX_CODE.TAX_CODE_ID";
        }

        public override ODBCEntity GetSingleData(OdbcDataReader reader) {
            ODBCNonVatTaxCode nonVatTaxCode = new ODBCNonVatTaxCode();
            nonVatTaxCode.GetData(reader);
            return nonVatTaxCode;
        }
    }

    class ODBCLockDate : ODBCSerialisable
    {
        /// <summary>
        /// Holds the boxed date, or null when nothing was read; a null value is omitted from JSON.
        /// </summary>
        public System.ValueType lockDate;

        public void GetData(OdbcConnection odbcConnection) {
            OdbcCommand odbcCommand = new OdbcCommand("SELECT CLOSED_LEDGER_CHECK_DATE FROM COMPANY", odbcConnection);
            OdbcDataReader reader;
            if (odbcConnection.State == System.Data.ConnectionState.Open) {
                reader = odbcCommand.ExecuteReader();
                if (reader.Read()) {
                    do {
                        // Column 0 is the only selected column, so this skips null dates. With
                        // several rows, the last non-null date wins.
                        if (!reader.IsDBNull(0)) {
                            lockDate = reader.GetDate(reader.GetOrdinal("CLOSED_LEDGER_CHECK_DATE"));
                        }
                    } while (reader.Read());
                }
            }
        }
    }

    /// <summary>
    /// Both values are read as strings. With several rows the last one wins, and with none both
    /// stay null.
    /// </summary>
    class ODBCFinancialYear : ODBCSerialisable
    {
        public string month;
        public string year;

        public void GetData(OdbcConnection odbcConnection) {
            OdbcCommand odbcCommand = new OdbcCommand("SELECT START_MONTH, FINANCIAL_YEAR FROM COMPANY", odbcConnection);
            OdbcDataReader reader;
            if (odbcConnection.State == System.Data.ConnectionState.Open) {
                reader = odbcCommand.ExecuteReader();
                if (reader.Read()) {
                    do {
                        month = reader.GetString(reader.GetOrdinal("START_MONTH"));
                        year = reader.GetString(reader.GetOrdinal("FINANCIAL_YEAR"));
                    } while (reader.Read());
                }
            }
        }
    }

    /// <summary>
    /// Only the currency flagged BASE_CURRENCY = 1 is read. If several rows match the last one
    /// wins, and if none match all three fields stay null.
    /// </summary>
    class ODBCBaseCurrency : ODBCSerialisable
    {
        public string currencyCode;
        public string currencyName;
        public string currencySymbol;

        public void GetData(OdbcConnection odbcConnection) {
            OdbcCommand odbcCommand = new OdbcCommand("SELECT CODE, NAME, SYMBOL FROM CURRENCY WHERE (BASE_CURRENCY=1)", odbcConnection);
            OdbcDataReader reader;
            if (odbcConnection.State == System.Data.ConnectionState.Open) {
                reader = odbcCommand.ExecuteReader();
                if (reader.Read()) {
                    do {
                        currencyCode = reader.GetString(reader.GetOrdinal("CODE"));
                        currencyName = reader.GetString(reader.GetOrdinal("NAME"));
                        currencySymbol = reader.GetString(reader.GetOrdinal("SYMBOL"));
                    } while (reader.Read());
                }
            }
        }
    }

    /// <summary>
    /// Aggregate that is serialised as one JSON object. GetData never assigns companyId, so that
    /// field stays null unless it is set elsewhere, in which case it is omitted from the output.
    /// </summary>
    class ODBCCompany : ODBCSerialisable
    {
        public string companyId;
        public ODBCEntity[] accountsEntities;
        public System.ValueType lockDate;
        public ODBCFinancialYear financialYear;
        public ODBCBaseCurrency baseCurrency;

        public void GetData(OdbcConnection odbcConnection) {
            // The order of the calls below sets the order of the final array: nominals, customers,
            // suppliers, departments, projects, cost codes, funds, tax codes, the non-VAT tax
            // code, then VAT schemes.
            ArrayList allEntities = new ArrayList();
            ODBCNominals nominals = new ODBCNominals();
            ODBCCustomers customers = new ODBCCustomers();
            ODBCSuppliers suppliers = new ODBCSuppliers();
            ODBCDepartments departments = new ODBCDepartments();
            ODBCProjects projects = new ODBCProjects();
            ODBCCostCodes costCodes = new ODBCCostCodes();
            ODBCFunds funds = new ODBCFunds();
            ODBCTaxCodes taxCodes = new ODBCTaxCodes();
            ODBCNonVatTaxCodes nonVatTaxCodes = new ODBCNonVatTaxCodes();
            ODBCVatSchemes vatSchemes = new ODBCVatSchemes();
            ODBCLockDate lockDate1 = new ODBCLockDate();
            ODBCFinancialYear financialYear1 = new ODBCFinancialYear();
            ODBCBaseCurrency baseCurrency1 = new ODBCBaseCurrency();
            nominals.GetData(odbcConnection);
            allEntities.AddRange(nominals.accountsEntities);
            customers.GetData(odbcConnection);
            allEntities.AddRange(customers.accountsEntities);
            suppliers.GetData(odbcConnection);
            allEntities.AddRange(suppliers.accountsEntities);
            departments.GetData(odbcConnection);
            allEntities.AddRange(departments.accountsEntities);
            projects.GetData(odbcConnection);
            allEntities.AddRange(projects.accountsEntities);
            costCodes.GetData(odbcConnection);
            allEntities.AddRange(costCodes.accountsEntities);
            funds.GetData(odbcConnection);
            allEntities.AddRange(funds.accountsEntities);
            taxCodes.GetData(odbcConnection);
            allEntities.AddRange(taxCodes.accountsEntities);
            nonVatTaxCodes.GetData(odbcConnection);
            allEntities.AddRange(nonVatTaxCodes.accountsEntities);
            vatSchemes.GetData(odbcConnection);
            allEntities.AddRange(vatSchemes.accountsEntities);
            // The typed copy lets the serialiser write each element with the fields of its runtime
            // subclass.
            accountsEntities = (ODBCEntity[])allEntities.ToArray(typeof(ODBCEntity));
            // Only the date value is copied from the lock-date reader, whereas the financial year
            // and base currency objects are stored whole and appear as nested JSON objects.
            lockDate1.GetData(odbcConnection);
            lockDate = lockDate1.lockDate;
            financialYear1.GetData(odbcConnection);
            financialYear = financialYear1;
            baseCurrency1.GetData(odbcConnection);
            baseCurrency = baseCurrency1;
        }
    }

    /// <summary>
    /// Common shape of every collected entity. entityValue is nullable and is set only by the
    /// tax-code readers; all other kinds leave it null so it is omitted.
    /// </summary>
    abstract class ODBCEntity : ODBCSerialisable
    {
        public string entityType;
        public string entityCode;
        public string entityName;
        public string entityStatus;
        public double? entityValue;

        /// <summary>
        /// Reads the reader's current row, so the caller must already have positioned the reader
        /// with Read.
        /// </summary>
        public abstract void GetData(OdbcDataReader reader);
    }
}
