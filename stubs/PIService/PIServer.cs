// Stand-in for the vendor's payments REST service (the "Platform Interface" that part 030's
// Sage.PI.Client calls), which cannot be reached from here. It keeps real state in memory
// (accounts with signing keys, companies, provider links, mandates, payments, customers,
// settlements), optionally loaded from and saved to a JSON state file, checks the signature of
// signed requests, filters and pages queries, and answers errors as {"errors":[...]}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PIService
{
    public class PIServer : IDisposable
    {
        static readonly string[] Collections = { "accounts", "companies", "customers", "mandates", "payments", "settlements", "reusableLinks" };
        static readonly string[] MandateStatuses = { "pendingCustomerApproval", "pendingSubmission", "submitted", "active", "failed", "cancelled", "expired" };
        static readonly string[] PaymentStatuses = { "pendingCustomerApproval", "pendingSubmission", "submitted", "confirmed", "paidOut", "cancelled", "failed", "chargedBack" };
        static readonly string[] Origins = { "api", "provider" };
        static readonly string[] InitialViews = { "signup", "login" };

        readonly HttpListener _listener = new HttpListener();
        readonly object _lock = new object();
        readonly string _stateFile;
        readonly JObject _state;
        readonly HashSet<string> _nonces = new HashSet<string>();

        public string BaseAddress { get; }
        public TextWriter Log { get; set; }

        public PIServer(int port, string stateFile = null)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            _stateFile = stateFile;
            _state = stateFile != null && File.Exists(stateFile) ? JObject.Parse(File.ReadAllText(stateFile)) : new JObject();
            foreach (var name in Collections)
                if (_state[name] == null) _state[name] = new JArray();
            _listener.Prefixes.Add(BaseAddress);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: PIService <port> [state.json]");
                return 2;
            }
            using (var server = new PIServer(port, args.Length > 1 ? args[1] : null) { Log = Console.Out })
            {
                server.Start();
                Console.WriteLine("payments service stand-in listening on " + server.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }

        class Request
        {
            public string Method, Body;
            public Uri Url;
            public string[] Segments;
            public System.Collections.Specialized.NameValueCollection Query, Headers;
            JObject _json;
            public JObject Json => _json ?? (_json = string.IsNullOrWhiteSpace(Body) ? new JObject() : JObject.Parse(Body));
        }

        class Reply
        {
            public int Status = 200;
            public JToken Body;
            public string Location;
        }

        class ApiError : Exception
        {
            public readonly int Status;
            public readonly string Code, Property;
            public ApiError(int status, string code, string description, string property = null) : base(description)
            {
                Status = status; Code = code; Property = property;
            }
        }

        void Handle(HttpListenerContext context)
        {
            var http = context.Request;
            var request = new Request
            {
                Method = http.HttpMethod.ToUpperInvariant(),
                Url = new Uri(http.Url.GetLeftPart(UriPartial.Authority) + http.RawUrl),
                Headers = http.Headers
            };
            using (var reader = new StreamReader(http.InputStream, Encoding.UTF8)) request.Body = reader.ReadToEnd();
            request.Segments = request.Url.AbsolutePath.Trim('/').Split('/');
            request.Query = HttpUtility.ParseQueryString(request.Url.Query);

            Reply reply;
            try
            {
                lock (_lock)
                {
                    reply = Route(request);
                    if (request.Method != "GET" && _stateFile != null) File.WriteAllText(_stateFile, _state.ToString());
                }
            }
            catch (ApiError e) { reply = ErrorReply(e); }
            catch (JsonException e) { reply = ErrorReply(new ApiError(400, "validationFailed", "The body is not valid JSON: " + e.Message)); }
            catch (Exception e) { reply = ErrorReply(new ApiError(500, "internalError", e.Message)); }
            Log?.WriteLine(request.Method + " " + request.Url.PathAndQuery + " -> " + reply.Status);

            var response = context.Response;
            response.StatusCode = reply.Status;
            if (reply.Location != null) response.AddHeader("Location", reply.Location);
            if (reply.Body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(Strip(reply.Body).ToString(Formatting.None));
                response.ContentType = "application/json";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }

        static Reply ErrorReply(ApiError e)
        {
            var error = new JObject { ["description"] = e.Message, ["code"] = e.Code };
            if (e.Property != null) error["property"] = e.Property;
            return new Reply { Status = e.Status, Body = new JObject { ["errors"] = new JArray(error) } };
        }

        // Fields starting with "_" (owners and links) are the service's own and never sent.
        static JToken Strip(JToken token)
        {
            var copy = token.DeepClone();
            if (!(copy is JContainer container)) return copy;
            foreach (var property in container.Descendants().OfType<JProperty>().Where(p => p.Name.StartsWith("_")).ToList())
                property.Remove();
            return copy;
        }

        Reply Route(Request r)
        {
            var s = r.Segments;
            string At(int i) => i < s.Length ? s[i] : null;
            if (At(0) != "api") throw NotFound("path");
            switch (At(1))
            {
                case "accounts":
                    if (s.Length == 2 && r.Method == "POST") return CreateAccount(r);
                    if (s.Length == 2 && r.Method == "GET") return Ok(FindAccount(Value(r.Query["sageSerialNumber"], "sageSerialNumber"), Value(r.Query["sageAccountNumber"], "sageAccountNumber")));
                    if (s.Length == 4 && At(2) == "keys" && At(3) == "instructions" && r.Method == "POST") return ResetKey(r);
                    if (s.Length == 3 && At(2) == "instructions" && r.Method == "POST") return ManualKeyReset(r);
                    if (s.Length == 3 && At(2) == "keys" && r.Method == "GET") return GetSigningKey(r);
                    break;
                case "companies":
                    {
                        var account = Authenticate(r);
                        if (s.Length == 2 && r.Method == "POST") return CreateCompany(r, account);
                        if (s.Length == 2 && r.Method == "GET")
                            return Ok(Companies(account).FirstOrDefault(c => (string)c["sageCompanyId"] == Value(r.Query["sageCompanyId"], "sageCompanyId")) ?? throw NotFound("sageCompanyId"));
                        if (s.Length == 3 && r.Method == "GET") return Ok(Companies(account).FirstOrDefault(c => (string)c["companyId"] == s[2]) ?? throw NotFound("companyId"));
                        break;
                    }
                case "now":
                    Authenticate(r);
                    if (s.Length == 2 && r.Method == "GET") return Ok(new JObject { ["serverTime"] = DateTime.UtcNow });
                    break;
                case "integrations":
                    {
                        var company = Company(r, Authenticate(r));
                        if (s.Length == 4 && At(2) == "gocardless" && At(3) == "setup" && r.Method == "GET") return IntegrationSetup(r, company);
                        if (s.Length == 3 && At(2) == "reusable-link") return ReusableLink(r, company);
                        break;
                    }
                case "customers":
                    {
                        var company = Company(r, Authenticate(r));
                        if (s.Length != 3) break;
                        var customer = Owned("customers", company).FirstOrDefault(c => (string)c["id"] == s[2]) ?? throw NotFound("customerId");
                        if (r.Method == "GET") return Ok(customer);
                        if (r.Method == "PATCH") return PatchCustomer(r, customer);
                        break;
                    }
                case "direct-debit":
                    {
                        var company = Company(r, Authenticate(r));
                        switch (At(2))
                        {
                            case "mandates":
                                if (s.Length == 3 && r.Method == "GET") return QueryMandates(r, company);
                                if (s.Length == 3 && r.Method == "POST") return CreateMandate(r, company);
                                if (s.Length == 4 && r.Method == "GET") return Ok(MandateView(Mandate(company, s[3])));
                                if (s.Length == 5 && At(4) == "instructions" && r.Method == "POST") return MandateInstruction(r, company, Mandate(company, s[3]));
                                break;
                            case "payments":
                                if (s.Length == 3 && r.Method == "GET") return QueryPayments(r, company);
                                if (s.Length == 3 && r.Method == "POST") return CreatePayment(r, company);
                                if (s.Length == 4 && r.Method == "GET") return Ok(Payment(company, s[3]));
                                if (s.Length == 5 && At(4) == "instructions" && r.Method == "POST") return PaymentInstruction(r, Payment(company, s[3]));
                                break;
                            case "settlements":
                                if (s.Length == 3 && r.Method == "GET")
                                    return Page(r, "settlements", Owned("settlements", company), new Dictionary<string, Func<JObject, string, bool>>
                                    {
                                        ["createdDateSince"] = Since("createdDate"),
                                        ["origin"] = Is("origin", Origins),
                                    });
                                if (s.Length == 4 && r.Method == "GET") return Ok(Owned("settlements", company).FirstOrDefault(x => (string)x["settlementId"] == s[3]) ?? throw NotFound("settlementId"));
                                break;
                        }
                        break;
                    }
            }
            throw NotFound("path");
        }

        // ---- accounts and signing ----

        Reply CreateAccount(Request r)
        {
            var serial = Value((string)r.Json["sageSerialNumber"], "sageSerialNumber");
            var number = Value((string)r.Json["sageAccountNumber"], "sageAccountNumber");
            var email = Value((string)r.Json["adminEmail"], "adminEmail");
            if (Items("accounts").Any(a => (string)a["sageSerialNumber"] == serial && (string)a["sageAccountNumber"] == number))
                throw new ApiError(409, "alreadyExists", "An account already exists for this serial and account number");
            var id = NewId("AC");
            All("accounts").Add(new JObject
            {
                ["accountId"] = id, ["sageSerialNumber"] = serial, ["sageAccountNumber"] = number, ["adminEmail"] = email,
                ["signingKey"] = NewKey(), ["accountCreationDate"] = DateTime.UtcNow
            });
            return new Reply { Status = 201, Location = BaseAddress + "api/accounts/" + id };
        }

        JObject FindAccount(string serial, string number)
        {
            return Items("accounts").FirstOrDefault(a => (string)a["sageSerialNumber"] == serial && (string)a["sageAccountNumber"] == number)
                ?? throw new ApiError(404, "accountNotFound", "No account has this serial and account number");
        }

        // Finds the account named in the body by id, or by serial number with its admin e-mail.
        JObject InstructedAccount(Request r, string expectedType)
        {
            if ((string)r.Json["instructionType"] != expectedType)
                throw new ApiError(400, "validationFailed", "instructionType must be " + expectedType, "instructionType");
            var id = (string)r.Json["accountId"];
            var account = !string.IsNullOrEmpty(id)
                ? Items("accounts").FirstOrDefault(a => (string)a["accountId"] == id)
                : Items("accounts").FirstOrDefault(a => (string)a["sageSerialNumber"] == Value((string)r.Json["sageSerialNumber"], "sageSerialNumber"));
            if (account == null) throw new ApiError(404, "accountNotFound", "The account is unknown");
            var email = (string)r.Json["adminEmail"];
            if ((string.IsNullOrEmpty(id) || email != null) && !string.Equals(email, (string)account["adminEmail"], StringComparison.OrdinalIgnoreCase))
                throw new ApiError(400, "validationFailed", "adminEmail is not the account's admin e-mail", "adminEmail");
            return account;
        }

        // The older reset: a new key at once, read back with GET api/accounts.
        Reply ResetKey(Request r)
        {
            var account = InstructedAccount(r, "reset");
            account["signingKey"] = NewKey();
            account.Remove("_pendingSigningKey");
            return Ok(new JObject
            {
                ["instructionType"] = "reset", ["date"] = DateTime.UtcNow, ["accountId"] = account["accountId"],
                ["sageSerialNumber"] = account["sageSerialNumber"], ["adminEmail"] = account["adminEmail"]
            });
        }

        // The manual reset: a new key is made and mailed for confirmation to the admin; the
        // application picks it up with GET api/accounts/keys signed with its current key.
        Reply ManualKeyReset(Request r)
        {
            var account = InstructedAccount(r, "resetKey");
            var instructionId = NewId("IN");
            account["_pendingSigningKey"] = NewKey();
            Log?.WriteLine("key reset confirmation mailed to " + account["adminEmail"] + " (instruction " + instructionId + ")");
            return new Reply { Status = 201, Location = BaseAddress + "api/accounts/instructions/" + instructionId };
        }

        Reply GetSigningKey(Request r)
        {
            var account = Authenticate(r);
            if (account["_pendingSigningKey"] != null)
            {
                account["signingKey"] = account["_pendingSigningKey"];
                account.Remove("_pendingSigningKey");
            }
            return Ok(new JObject { ["signingKey"] = account["signingKey"] });
        }

        // A signed request names its account by header, or by the key its signature was made with.
        JObject Authenticate(Request r)
        {
            var signature = r.Headers["X-Signature"];
            var nonce = r.Headers["X-Nonce"];
            var accountId = r.Headers["X-Account-Id"];
            if (string.IsNullOrEmpty(signature) || string.IsNullOrEmpty(nonce))
                throw new ApiError(401, "invalidSignature", "The request is not signed");
            var account = Items("accounts")
                .Where(a => accountId == null || (string)a["accountId"] == accountId)
                .FirstOrDefault(a => Sign(r.Method, r.Url, r.Body, (string)a["signingKey"], nonce) == signature);
            if (account == null)
                throw new ApiError(401, "invalidSignature", "The request signature does not match the account's signing key");
            if (!_nonces.Add(nonce))
                throw new ApiError(401, "invalidSignature", "The nonce has been used before");
            return account;
        }

        // HMAC-SHA1 over METHOD&url&params&nonce, each part escaped, keyed by escape(key)&null.
        static string Sign(string method, Uri url, string body, string key, string nonce)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            var query = HttpUtility.ParseQueryString(url.Query);
            for (var i = 0; i < query.Count; i++)
                pairs.Add(new KeyValuePair<string, string>(Uri.EscapeDataString(query.GetKey(i)), Uri.EscapeDataString(query.Get(i))));
            if ((method == "POST" || method == "PUT" || method == "PATCH" || method == "DELETE") && !string.IsNullOrEmpty(body))
                pairs.Add(new KeyValuePair<string, string>("body", Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(body)))));
            pairs.Sort((a, b) => a.Key.CompareTo(b.Key));
            var parameters = Uri.EscapeDataString(string.Join("&", pairs.Select(p => p.Key + "=" + p.Value)));
            var baseString = method + "&" + Uri.EscapeDataString(url.GetLeftPart(UriPartial.Path).ToLower()) + "&" + parameters + "&" + Uri.EscapeDataString(nonce);
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Uri.EscapeDataString(key) + "&null")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
        }

        // ---- companies and integrations ----

        IEnumerable<JObject> Companies(JObject account) => Items("companies").Where(c => (string)c["_account"] == (string)account["accountId"]);

        Reply CreateCompany(Request r, JObject account)
        {
            var name = Value((string)r.Json["sageCompanyName"], "sageCompanyName");
            var sageId = Value((string)r.Json["sageCompanyId"], "sageCompanyId");
            if (Companies(account).Any(c => (string)c["sageCompanyId"] == sageId))
                throw new ApiError(409, "alreadyExists", "The account already has a company with this sageCompanyId", "sageCompanyId");
            var now = DateTime.UtcNow;
            var company = new JObject
            {
                ["sageCompanyName"] = name, ["sageCompanyId"] = sageId, ["companyId"] = NewId("CO"), ["integrations"] = new JArray(),
                ["createdDate"] = now, ["updatedDate"] = now, ["_account"] = account["accountId"]
            };
            All("companies").Add(company);
            return new Reply { Status = 201, Body = company };
        }

        // Company-scoped calls name their company (of the signing account) in a header.
        JObject Company(Request r, JObject account)
        {
            var id = r.Headers["X-Company-Id"];
            if (string.IsNullOrEmpty(id)) throw new ApiError(400, "companyRequired", "The request names no company", "companyId");
            return Companies(account).FirstOrDefault(c => (string)c["companyId"] == id) ?? throw NotFound("companyId");
        }

        Reply IntegrationSetup(Request r, JObject company)
        {
            var view = r.Query["initialView"];
            if (!InitialViews.Contains(view)) throw new ApiError(400, "invalidQueryParameter", "initialView must be one of " + string.Join(", ", InitialViews), "initialView");
            var integrations = (JArray)company["integrations"];
            if (integrations.Count == 0)
            {
                integrations.Add(new JObject { ["integrationId"] = NewId("IG"), ["externalId"] = null, ["verificationStatus"] = "actionRequired" });
                company["updatedDate"] = DateTime.UtcNow;
            }
            var uri = BaseAddress + "provider/setup/" + integrations[0]["integrationId"] + "?initialView=" + view;
            if (!string.IsNullOrEmpty(r.Query["email"])) uri += "&email=" + Uri.EscapeDataString(r.Query["email"]);
            return Ok(new JObject { ["setupUri"] = uri });
        }

        Reply ReusableLink(Request r, JObject company)
        {
            var provider = Value(r.Method == "POST" ? (string)r.Json["mandateProvider"] : r.Query["mandateProvider"], "mandateProvider");
            var links = All("reusableLinks");
            var link = links.OfType<JObject>().FirstOrDefault(l => (string)l["_company"] == (string)company["companyId"] && (string)l["mandateProvider"] == provider);
            switch (r.Method)
            {
                case "POST":
                    if (link != null) throw new ApiError(409, "alreadyExists", "The company already has a reusable link for " + provider, "mandateProvider");
                    link = new JObject { ["mandateProvider"] = provider, ["reusableLink"] = BaseAddress + "provider/link/" + NewId("RL"), ["_company"] = company["companyId"] };
                    links.Add(link);
                    return new Reply { Status = 201, Body = link };
                case "GET":
                    return Ok(link ?? throw NotFound("mandateProvider"));
                case "DELETE":
                    (link ?? throw NotFound("mandateProvider")).Remove();
                    return new Reply { Status = 204 };
            }
            throw NotFound("path");
        }

        // ---- mandates, customers and payments ----

        JObject Mandate(JObject company, string id) => Owned("mandates", company).FirstOrDefault(m => (string)m["mandateId"] == id) ?? throw NotFound("mandateId");

        JObject CustomerOf(JObject mandate) => Items("customers").FirstOrDefault(c => (string)c["id"] == (string)mandate["_customer"]);

        JObject MandateView(JObject mandate)
        {
            var view = (JObject)mandate.DeepClone();
            view["customer"] = CustomerOf(mandate)?.DeepClone();
            return view;
        }

        Reply CreateMandate(Request r, JObject company)
        {
            var provider = Value((string)r.Json["mandateProvider"], "mandateProvider");
            if (!(r.Json["customer"] is JObject customerRequest)) throw new ApiError(400, "validationFailed", "customer is required", "customer");
            var scheme = (string)r.Json["scheme"] ?? "bacs";
            var reference = (string)customerRequest["customerReference"];
            var customer = string.IsNullOrEmpty(reference) ? null : Owned("customers", company).FirstOrDefault(c => (string)c["customerReference"] == reference);
            if (customer == null)
            {
                customer = new JObject { ["id"] = NewId("CU"), ["_company"] = company["companyId"] };
                foreach (var field in new[] { "customerReference", "firstName", "lastName", "email", "companyName", "address" })
                    customer[field] = customerRequest[field]?.DeepClone();
                customer["externalDetails"] = new JArray(new JObject
                {
                    ["provider"] = provider, ["customerId"] = NewId("EX"), ["firstName"] = customer["firstName"],
                    ["lastName"] = customer["lastName"], ["email"] = customer["email"], ["companyName"] = customer["companyName"]
                });
                All("customers").Add(customer);
            }
            var now = DateTime.UtcNow;
            var id = NewId("MD");
            var mandate = new JObject
            {
                ["mandateId"] = id, ["mandateProvider"] = provider, ["mandateReference"] = r.Json["mandateReference"],
                ["description"] = r.Json["description"], ["scheme"] = scheme, ["mandateSetupLanguage"] = r.Json["mandateSetupLanguage"] ?? "en",
                ["requestedDate"] = now, ["setupDate"] = null, ["updatedDate"] = now, ["nextPossibleChargeDate"] = now.Date.AddDays(5),
                ["paymentsRequireApproval"] = false, ["status"] = "pendingCustomerApproval",
                ["mandateSetupUri"] = BaseAddress + "provider/mandate-setup/" + id, ["instructions"] = new JArray(), ["origin"] = "api",
                ["_company"] = company["companyId"], ["_customer"] = customer["id"]
            };
            foreach (var instruction in (r.Json["instructions"] as JArray ?? new JArray()))
            {
                if ((string)instruction["instructionType"] != "sendEmail")
                    throw new ApiError(400, "validationFailed", "A new mandate takes only sendEmail instructions", "instructions");
                SendMandateEmail(mandate, customer);
            }
            All("mandates").Add(mandate);
            return new Reply { Status = 201, Body = MandateView(mandate) };
        }

        JObject SendMandateEmail(JObject mandate, JObject customer)
        {
            if ((string)mandate["status"] != "pendingCustomerApproval")
                throw new ApiError(409, "invalidState", "The mandate is " + mandate["status"] + "; only a mandate awaiting the customer is mailed");
            if (string.IsNullOrEmpty((string)customer?["email"]))
                throw new ApiError(400, "validationFailed", "The customer has no e-mail address", "customer.email");
            Log?.WriteLine("mandate set-up e-mail for " + mandate["mandateId"] + " sent to " + customer["email"]);
            return AddInstruction(mandate, "sendEmail");
        }

        static JObject AddInstruction(JObject target, string type)
        {
            var instruction = new JObject { ["instructionType"] = type, ["date"] = DateTime.UtcNow };
            if (target["instructions"] is JArray list) list.Add(instruction);
            target["updatedDate"] = instruction["date"];
            return instruction;
        }

        Reply MandateInstruction(Request r, JObject company, JObject mandate)
        {
            switch ((string)r.Json["instructionType"])
            {
                case "sendEmail":
                    return Ok(SendMandateEmail(mandate, CustomerOf(mandate)));
                case "cancel":
                    if (new[] { "cancelled", "failed", "expired" }.Contains((string)mandate["status"]))
                        throw new ApiError(409, "invalidState", "The mandate is already " + mandate["status"]);
                    mandate["status"] = "cancelled";
                    // Payments not yet submitted cannot be collected once their mandate is cancelled.
                    foreach (var payment in Owned("payments", company).Where(p => (string)p["mandateId"] == (string)mandate["mandateId"] && (string)p["status"] == "pendingSubmission"))
                    {
                        payment["status"] = "cancelled";
                        payment["updatedDate"] = DateTime.UtcNow;
                    }
                    return Ok(AddInstruction(mandate, "cancel"));
            }
            throw new ApiError(400, "validationFailed", "instructionType must be cancel or sendEmail", "instructionType");
        }

        Reply QueryMandates(Request r, JObject company)
        {
            return Page(r, "mandates", Owned("mandates", company), new Dictionary<string, Func<JObject, string, bool>>
            {
                ["customerId"] = (m, v) => (string)m["_customer"] == v,
                ["customerReference"] = (m, v) => (string)CustomerOf(m)?["customerReference"] == v,
                ["status"] = Is("status", MandateStatuses),
                ["requestedDateSince"] = Since("requestedDate"),
                ["updatedDateSince"] = Since("updatedDate"),
                ["origin"] = Is("origin", Origins),
            }, MandateView);
        }

        Reply PatchCustomer(Request r, JObject customer)
        {
            foreach (var field in new[] { "customerReference", "firstName", "lastName", "email", "companyName" })
                if (r.Json[field] != null && r.Json[field].Type != JTokenType.Null) customer[field] = r.Json[field].DeepClone();
            if (r.Json["address"] is JObject address)
            {
                if (!(customer["address"] is JObject current)) customer["address"] = current = new JObject();
                foreach (var field in address.Properties().Where(p => p.Value.Type != JTokenType.Null))
                    current[field.Name] = field.Value.DeepClone();
            }
            return Ok(customer);
        }

        JObject Payment(JObject company, string id) => Owned("payments", company).FirstOrDefault(p => (string)p["paymentId"] == id) ?? throw NotFound("paymentId");

        Reply CreatePayment(Request r, JObject company)
        {
            var mandate = Owned("mandates", company).FirstOrDefault(m => (string)m["mandateId"] == Value((string)r.Json["mandateId"], "mandateId"))
                ?? throw NotFound("mandateId");
            if (new[] { "cancelled", "failed", "expired" }.Contains((string)mandate["status"]))
                throw new ApiError(409, "invalidState", "The mandate is " + mandate["status"] + " and takes no payments", "mandateId");
            var amount = r.Json["amount"] as JObject ?? throw new ApiError(400, "validationFailed", "amount is required", "amount");
            if (((int?)amount["requestAmount"] ?? 0) <= 0) throw new ApiError(400, "validationFailed", "requestAmount must be above 0", "amount.requestAmount");
            var currency = Value((string)amount["currency"], "amount.currency");
            var now = DateTime.UtcNow;
            var payment = new JObject
            {
                ["paymentId"] = NewId("PM"), ["mandateId"] = mandate["mandateId"],
                ["amount"] = new JObject { ["requestAmount"] = amount["requestAmount"], ["currency"] = currency, ["refundAmount"] = 0 },
                ["chargeDate"] = r.Json["chargeDate"] ?? mandate["nextPossibleChargeDate"], ["description"] = r.Json["description"],
                ["automaticRetries"] = (bool?)r.Json["automaticRetries"] ?? false, ["invoiceReference"] = r.Json["invoiceReference"],
                ["createdDate"] = now, ["updatedDate"] = now, ["status"] = "pendingSubmission", ["reference"] = null,
                ["retriesCount"] = 0, ["settlementId"] = null, ["origin"] = "api", ["_company"] = company["companyId"]
            };
            All("payments").Add(payment);
            return new Reply { Status = 201, Body = payment };
        }

        Reply PaymentInstruction(Request r, JObject payment)
        {
            var status = (string)payment["status"];
            switch ((string)r.Json["instructionType"])
            {
                case "cancel":
                    if (status != "pendingSubmission" && status != "pendingCustomerApproval")
                        throw new ApiError(409, "invalidState", "The payment is " + status + "; only a payment not yet submitted can be cancelled");
                    payment["status"] = "cancelled";
                    break;
                case "retry":
                    if (status != "failed")
                        throw new ApiError(409, "invalidState", "The payment is " + status + "; only a failed payment can be retried");
                    payment["status"] = "pendingSubmission";
                    payment["retriesCount"] = (int)payment["retriesCount"] + 1;
                    break;
                default:
                    throw new ApiError(400, "validationFailed", "instructionType must be cancel or retry", "instructionType");
            }
            return Ok(AddInstruction(payment, (string)r.Json["instructionType"]));
        }

        Reply QueryPayments(Request r, JObject company)
        {
            JObject MandateOf(JObject p) => Items("mandates").FirstOrDefault(m => (string)m["mandateId"] == (string)p["mandateId"]);
            return Page(r, "payments", Owned("payments", company), new Dictionary<string, Func<JObject, string, bool>>
            {
                ["mandateId"] = (p, v) => (string)p["mandateId"] == v,
                ["customerId"] = (p, v) => (string)MandateOf(p)?["_customer"] == v,
                ["customerReference"] = (p, v) => { var m = MandateOf(p); return m != null && (string)CustomerOf(m)?["customerReference"] == v; },
                ["status"] = Is("status", PaymentStatuses),
                ["invoiceReference"] = (p, v) => (string)p["invoiceReference"] == v,
                ["createdDateSince"] = Since("createdDate"),
                ["updatedDateSince"] = Since("updatedDate"),
                ["settlementId"] = (p, v) => (string)p["settlementId"] == v,
                ["origin"] = Is("origin", Origins),
            });
        }

        // ---- queries ----

        // Every query key must be a known filter or pageNumber/size; pages count from 0, 20 items by default.
        Reply Page(Request r, string name, IEnumerable<JObject> items, Dictionary<string, Func<JObject, string, bool>> filters, Func<JObject, JObject> view = null)
        {
            foreach (var key in r.Query.AllKeys)
            {
                if (key == "pageNumber" || key == "size") continue;
                if (key == null || !filters.TryGetValue(key, out var filter))
                    throw new ApiError(400, "invalidQueryParameter", "Unknown query parameter " + key, key);
                var value = r.Query[key];
                items = items.Where(item => filter(item, value)).ToList();
            }
            var pageNumber = Number(r.Query["pageNumber"], 0, 0, "pageNumber");
            var size = Number(r.Query["size"], 20, 1, "size");
            var all = items.ToList();
            var page = all.Skip(pageNumber * size).Take(size).Select(view ?? (x => x)).ToList();
            return Ok(new JObject
            {
                ["size"] = size, ["totalPages"] = (all.Count + size - 1) / size, ["totalElements"] = all.Count,
                ["numberOfElements"] = page.Count, ["pageNumber"] = pageNumber, [name] = new JArray(page)
            });
        }

        static int Number(string text, int fallback, int minimum, string name)
        {
            if (text == null) return fallback;
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var value) || value < minimum)
                throw new ApiError(400, "invalidQueryParameter", name + " must be a whole number of at least " + minimum, name);
            return value;
        }

        static Func<JObject, string, bool> Is(string field, string[] names)
        {
            return (item, value) =>
            {
                if (!names.Contains(value)) throw new ApiError(400, "invalidQueryParameter", field + " must be one of " + string.Join(", ", names), field);
                return (string)item[field] == value;
            };
        }

        // Dates are given as UTC in the "s" form (yyyy-MM-ddTHH:mm:ss); an item matches on or after it.
        static Func<JObject, string, bool> Since(string field)
        {
            return (item, value) =>
            {
                if (!DateTime.TryParseExact(value, "s", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var since))
                    throw new ApiError(400, "invalidQueryParameter", "Dates are given as yyyy-MM-ddTHH:mm:ss", field + "Since");
                var date = (DateTime?)item[field];
                return date != null && date.Value.ToUniversalTime() >= since;
            };
        }

        // ---- helpers ----

        JArray All(string name) => (JArray)_state[name];

        IEnumerable<JObject> Items(string name) => All(name).OfType<JObject>();

        IEnumerable<JObject> Owned(string name, JObject company) => Items(name).Where(x => (string)x["_company"] == (string)company["companyId"]);

        static Reply Ok(JToken body) => new Reply { Body = body };

        static ApiError NotFound(string property) => new ApiError(404, "notFound", "No such " + property, property);

        static string Value(string value, string property)
        {
            if (string.IsNullOrEmpty(value)) throw new ApiError(400, "validationFailed", property + " is required", property);
            return value;
        }

        static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();

        static string NewKey()
        {
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(bytes);
            return Convert.ToBase64String(bytes);
        }
    }
}
