// Stand-in for the accounts program's direct-debit payments screens (part 030, Sage.PI.Client):
// each verb calls the APIWrapper as the program did through its wrapper and prints the reply as
// JSON. The service address is the setting PI_BASE_ENDPOINT; the account id, company id and
// signing key the service hands out are kept, as the program kept them, in pi-account.json in the
// current folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Sage.PI.Client;
using Sage.PI.Client.Exceptions;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Account;
using Sage.PI.Client.Models.Company;
using Sage.PI.Client.Models.Customer;
using Sage.PI.Client.Models.Instruction;
using Sage.PI.Client.Models.Integration;
using Sage.PI.Client.Models.Mandate;
using Sage.PI.Client.Models.Origin;
using Sage.PI.Client.Models.Payment;

namespace AccountsHost
{
    public static partial class Verbs
    {
        const string PiAccountFile = "pi-account.json";

        // The program's store of what the service handed out; it also gives the signing key.
        class PiAccountStore : ISigningKeyProvider
        {
            readonly JObject _values = File.Exists(PiAccountFile) ? JObject.Parse(File.ReadAllText(PiAccountFile)) : new JObject();
            public string this[string name]
            {
                get => (string)_values[name];
                set { _values[name] = value; File.WriteAllText(PiAccountFile, _values.ToString()); }
            }
            public string GetSigningKey() => this["signingKey"];
        }

        class PiLog : ILogger
        {
            public void Info(string message) => Console.Error.WriteLine("pi: " + message);
            public void Error(string message) => Console.Error.WriteLine("pi error: " + message);
        }

        static int Pi(Func<APIWrapper, PiAccountStore, Task<object>> call)
        {
            var store = new PiAccountStore();
            var api = new APIWrapper(store["accountId"], store["companyId"], Environment.GetEnvironmentVariable("PI_BASE_ENDPOINT"),
                "AccountsHost", "1.0", Environment.MachineName, Environment.UserName, store, new PiLog());
            try
            {
                var result = call(api, store).GetAwaiter().GetResult();
                Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, Converters = { new StringEnumConverter() } }));
                return 0;
            }
            catch (PIServiceException e)
            {
                foreach (var error in e.Errors)
                    Console.Error.WriteLine("PI error " + (int)e.StatusCode + ": " + error.CodeToString + " (" + error.CodeDescription + "): " + error.description
                        + (error.property != null ? " [" + error.property + "]" : ""));
                return 1;
            }
            catch (PIException e)
            {
                Console.Error.WriteLine("PI error " + (int)e.StatusCode + ": " + e.Message);
                return 1;
            }
        }

        static async Task<object> Boxed<T>(Task<T> task) => await task;

        static Dictionary<string, string> Named(IEnumerable<string> args) =>
            args.Where(a => a.Contains('=')).ToDictionary(a => a.Substring(0, a.IndexOf('=')), a => a.Substring(a.IndexOf('=') + 1));

        static string Get(Dictionary<string, string> named, string key) => named.TryGetValue(key, out var value) ? value : null;

        // A number in the verb's arguments; a name=value argument in its place leaves the default.
        static int IntAt(string[] args, int index, int fallback) =>
            args.Length > index && int.TryParse(args[index], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var value) ? value : fallback;

        static CustomerAddress AddressOrNull(Dictionary<string, string> n) =>
            new[] { "address1", "address2", "city", "postalCode", "country", "state" }.Any(n.ContainsKey)
                ? new CustomerAddress(Get(n, "address1"), Get(n, "address2"), Get(n, "city"), Get(n, "postalCode"), Get(n, "country"), Get(n, "state"))
                : null;

        static DateTime UtcDate(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

        static DateTime? UtcDateOrNull(string text) => text == null ? (DateTime?)null : UtcDate(text);

        static T? EnumOrNull<T>(string text) where T : struct => text == null ? (T?)null : (T)Enum.Parse(typeof(T), text);

        /// <summary>piCreateAccount serialNumber accountNumber adminEmail</summary>
        public static int PiCreateAccount(string[] args) =>
            Pi((api, store) => Boxed(api.PostAccount(new AccountRequest(args[0], args[1], args[2]))));

        /// <summary>piGetAccount serialNumber accountNumber: keeps the account id and signing key</summary>
        public static int PiGetAccount(string[] args) => Pi(async (api, store) =>
        {
            var account = await api.GetAccount(args[0], args[1]);
            store["accountId"] = account.accountId;
            store["signingKey"] = account.signingKey;
            return account;
        });

        /// <summary>piResetKey account|serial accountId|serialNumber adminEmail (the older, immediate reset)</summary>
        public static int PiResetKey(string[] args) => Pi((api, store) => args[0] == "account"
            ? Boxed(api.ResetSigningKey(new ResetKeyByAccountIdInstructionRequest(args[1], args[2])))
            : Boxed(api.ResetSigningKey(new ResetKeyBySageSerialNumberInstructionRequest(args[1], args[2]))));

        /// <summary>piManualKeyReset account accountId | serial serialNumber adminEmail</summary>
        public static int PiManualKeyReset(string[] args) => Pi((api, store) => args[0] == "account"
            ? Boxed(api.ManualKeyReset(new ManualKeyResetByAccountIdInstructionRequest(args[1])))
            : Boxed(api.ManualKeyReset(new ManualKeyResetBySerialNumberInstructionRequest(args[1], args[2]))));

        /// <summary>piGetSigningKey: fetches (after a manual reset, the new) signing key and keeps it</summary>
        public static int PiGetSigningKey(string[] args) => Pi(async (api, store) =>
        {
            var key = await api.GetSigningKey();
            store["signingKey"] = key.signingKey;
            return key;
        });

        /// <summary>piCreateCompany companyName sageCompanyId: keeps the company id</summary>
        public static int PiCreateCompany(string[] args) => Pi(async (api, store) =>
        {
            var company = await api.PostCompany(new CompanyRequest(args[0], args[1]));
            store["companyId"] = company.companyId;
            return company;
        });

        /// <summary>piGetCompany companyId | sage sageCompanyId: keeps the company id</summary>
        public static int PiGetCompany(string[] args) => Pi(async (api, store) =>
        {
            var company = await (args[0] == "sage" ? api.GetCompanyBySageCompanyId(args[1]) : api.GetCompany(args[0]));
            store["companyId"] = company.companyId;
            return company;
        });

        /// <summary>piIntegrationSetup signup|login [email]</summary>
        public static int PiIntegrationSetup(string[] args) => Pi((api, store) =>
            Boxed(api.GetIntegrationSetup(new IntegrationSetupRequest((IntegrationInitialView)Enum.Parse(typeof(IntegrationInitialView), args[0]), args.Length > 1 ? args[1] : null))));

        /// <summary>piReusableLink create|get|delete mandateProvider</summary>
        public static int PiReusableLink(string[] args) => Pi((api, store) =>
        {
            var request = new ReusableLinkRequest(args[1]);
            switch (args[0])
            {
                case "create": return Boxed(api.CreateReusableLink(request));
                case "get": return Boxed(api.GetReusableLink(request));
                case "delete": return Boxed(api.DeleteReusableLink(request));
            }
            throw new ArgumentException("create, get or delete", "args");
        });

        /// <summary>piCheckReturnUrl url: the result of the provider set-up the browser came back with</summary>
        public static int PiCheckReturnUrl(string[] args)
        {
            var result = new IntegrationSetupUrlChecker().CheckUrlForIntegrationResult(new Uri(args[0]));
            Console.WriteLine(result == null ? "no result" : result.IsSuccess ? "success" : "failure: " + result.error + " (" + result.errorDescription + ")");
            return result != null && result.IsSuccess ? 0 : 1;
        }

        /// <summary>piCreateMandate mandateProvider [name=value ...]: reference, description, scheme, language,
        /// customerReference, firstName, lastName, email, companyName, address1, address2, city, postalCode, country, state, sendEmail=yes</summary>
        public static int PiCreateMandate(string[] args) => Pi((api, store) =>
        {
            var n = Named(args.Skip(1));
            var customer = new CustomerRequest(Get(n, "customerReference"), Get(n, "firstName"), Get(n, "lastName"), Get(n, "email"), Get(n, "companyName"), AddressOrNull(n));
            var instructions = Get(n, "sendEmail") == "yes" ? new[] { new InstructionRequest(InstructionType.sendEmail) } : null;
            return Boxed(api.PostMandate(new MandateRequest(args[0], Get(n, "reference"), Get(n, "description"), EnumOrNull<MandateScheme>(Get(n, "scheme")),
                Get(n, "language"), customer, instructions)));
        });

        /// <summary>piGetMandate mandateId</summary>
        public static int PiGetMandate(string[] args) => Pi((api, store) => Boxed(api.GetMandate(args[0])));

        /// <summary>piCancelMandate mandateId</summary>
        public static int PiCancelMandate(string[] args) => Pi((api, store) => Boxed(api.CancelMandate(args[0])));

        /// <summary>piSendMandateEmail mandateId</summary>
        public static int PiSendMandateEmail(string[] args) => Pi((api, store) => Boxed(api.SendMandateEmail(args[0])));

        /// <summary>piQueryMandates customerId|customerReference|status|requestedSince value [pageNumber [pageSize]]
        /// | page n | pageAndSize n size | filters name=value ... | raw name=value ...</summary>
        public static int PiQueryMandates(string[] args) => Pi((api, store) =>
        {
            int page = IntAt(args, 2, 0), size = IntAt(args, 3, 20);
            var n = Named(args.Skip(1));
            switch (args[0])
            {
                case "customerId": return Boxed(api.QueryMandatesByCustomerId(args[1], page, size));
                case "customerReference": return Boxed(api.QueryMandatesByCustomerReference(args[1], page, size));
                case "status": return Boxed(api.QueryMandatesByMandateStatus((MandateStatus)Enum.Parse(typeof(MandateStatus), args[1]), page, size));
                case "requestedSince": return Boxed(api.QueryMandatesOnOrAfterRequestedDate(UtcDate(args[1]), page, size));
                case "page": return Boxed(api.QueryMandatesByPageNumber(IntAt(args, 1, 0)));
                case "pageAndSize": return Boxed(api.QueryMandatesByPageNumberAndSize(IntAt(args, 1, 0), IntAt(args, 2, 20)));
                case "filters":
                    return Boxed(api.QueryMandatesByAnyCombinedFilters(Get(n, "customerId"), Get(n, "customerReference"), EnumOrNull<MandateStatus>(Get(n, "status")),
                        UtcDateOrNull(Get(n, "requestedDateSince")), UtcDateOrNull(Get(n, "updatedDateSince")), EnumOrNull<Origin>(Get(n, "origin")),
                        int.Parse(Get(n, "pageNumber") ?? "0"), int.Parse(Get(n, "size") ?? "20")));
            }
            return Boxed(api.QueryMandates(n));
        });

        /// <summary>piCreatePayment mandateId amountInPence currency [chargeDate=yyyy-MM-dd description=... invoiceReference=... automaticRetries=true]</summary>
        public static int PiCreatePayment(string[] args) => Pi((api, store) =>
        {
            var n = Named(args.Skip(3));
            return Boxed(api.PostPayment(new PaymentRequest(args[0], new PaymentAmountRequest(int.Parse(args[1]), args[2]), UtcDateOrNull(Get(n, "chargeDate")),
                Get(n, "description"), Get(n, "automaticRetries") == "true", Get(n, "invoiceReference"))));
        });

        /// <summary>piGetPayment paymentId</summary>
        public static int PiGetPayment(string[] args) => Pi((api, store) => Boxed(api.GetPayment(args[0])));

        /// <summary>piCancelPayment paymentId</summary>
        public static int PiCancelPayment(string[] args) => Pi((api, store) => Boxed(api.CancelPayment(args[0])));

        /// <summary>piRetryPayment paymentId</summary>
        public static int PiRetryPayment(string[] args) => Pi((api, store) => Boxed(api.RetryPayment(args[0])));

        /// <summary>piQueryPayments mandateId|status|invoiceReference|settlementId|customerId|customerReference|createdSince value [pageNumber [pageSize]]
        /// | page n | pageAndSize n size | filters name=value ... | raw name=value ...</summary>
        public static int PiQueryPayments(string[] args) => Pi((api, store) =>
        {
            int page = IntAt(args, 2, 0), size = IntAt(args, 3, 20);
            var n = Named(args.Skip(1));
            switch (args[0])
            {
                case "mandateId": return Boxed(api.QueryPaymentsByMandateId(args[1], page, size));
                case "status": return Boxed(api.QueryPaymentsByPaymentStatus((PaymentStatus)Enum.Parse(typeof(PaymentStatus), args[1]), page, size));
                case "invoiceReference": return Boxed(api.QueryPaymentsByInvoiceReference(args[1], page, size));
                case "settlementId": return Boxed(api.QueryPaymentsBySettlementId(args[1], page, size));
                case "customerId": return Boxed(api.QueryPaymentsByCustomerId(args[1], page, size));
                case "customerReference": return Boxed(api.QueryPaymentsByCustomerReference(args[1], page, size));
                case "createdSince": return Boxed(api.QueryPaymentsOnOrAfterCreatedDate(UtcDate(args[1]), page, size));
                case "page": return Boxed(api.QueryPaymentsByPageNumber(IntAt(args, 1, 0)));
                case "pageAndSize": return Boxed(api.QueryPaymentsByPageNumberAndSize(IntAt(args, 1, 0), IntAt(args, 2, 20)));
                case "filters":
                    return Boxed(api.QueryPaymentsByAnyCombinedFilters(Get(n, "mandateId"), Get(n, "customerId"), Get(n, "customerReference"),
                        EnumOrNull<PaymentStatus>(Get(n, "status")), Get(n, "invoiceReference"), UtcDateOrNull(Get(n, "createdDateSince")),
                        UtcDateOrNull(Get(n, "updatedDateSince")), Get(n, "settlementId"), EnumOrNull<Origin>(Get(n, "origin")),
                        int.Parse(Get(n, "pageNumber") ?? "0"), int.Parse(Get(n, "size") ?? "20")));
            }
            return Boxed(api.QueryPayments(n));
        });

        /// <summary>piGetCustomer customerId</summary>
        public static int PiGetCustomer(string[] args) => Pi((api, store) => Boxed(api.GetCustomer(args[0])));

        /// <summary>piPatchCustomer customerId name=value ...: customerReference, firstName, lastName, email, companyName,
        /// address1, address2, city, postalCode, country, state (only those given are changed)</summary>
        public static int PiPatchCustomer(string[] args) => Pi((api, store) =>
        {
            var n = Named(args.Skip(1));
            return Boxed(api.PatchCustomer(args[0], new CustomerRequest(Get(n, "customerReference"), Get(n, "firstName"), Get(n, "lastName"),
                Get(n, "email"), Get(n, "companyName"), AddressOrNull(n))));
        });

        /// <summary>piGetSettlement settlementId</summary>
        public static int PiGetSettlement(string[] args) => Pi((api, store) => Boxed(api.GetSettlement(args[0])));

        /// <summary>piQuerySettlements createdSince date [pageNumber [pageSize]] | filters name=value ... | raw name=value ...</summary>
        public static int PiQuerySettlements(string[] args) => Pi((api, store) =>
        {
            var n = Named(args.Skip(1));
            switch (args[0])
            {
                case "createdSince": return Boxed(api.QuerySettlementsOnOrAfterCreatedDate(UtcDate(args[1]), IntAt(args, 2, 0), IntAt(args, 3, 20)));
                case "filters":
                    return Boxed(api.QuerySettlementsByAnyCombinedFilters(UtcDateOrNull(Get(n, "createdDateSince")), EnumOrNull<Origin>(Get(n, "origin")),
                        int.Parse(Get(n, "pageNumber") ?? "0"), int.Parse(Get(n, "size") ?? "20")));
            }
            return Boxed(api.QuerySettlements(n));
        });

        /// <summary>piServerTime</summary>
        public static int PiServerTime(string[] args) => Pi((api, store) => Boxed(api.GetServerTimeNow()));
    }
}
