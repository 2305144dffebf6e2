using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Payments
{
    // 030 Sage.PI.Client through the AccountsHost verbs against the payments-service stand-in
    // (three classes, so that xunit runs them side by side).
    public abstract class PaymentsTestBase : IDisposable
    {
        /// <summary>
        /// xunit creates a new instance for each test, so every test gets a fresh fixture, disposed
        /// through Dispose.
        /// </summary>
        protected readonly PaymentsFixture pi = new PaymentsFixture();

        public void Dispose() => pi.Dispose();

        // The path and query of the last GET the service received.
        protected string LastGet() => pi.ServerLog.ToString().Split('\n').Last(l => l.StartsWith("GET ")).Split(' ')[1];

        /// <summary>
        /// A refused verb means exit code 1 with the expected code in standard error.
        /// </summary>
        protected void AssertRefused(string code, params string[] args)
        {
            var (exit, _, err) = pi.Run(args);
            Assert.Equal(1, exit);
            Assert.Contains(code, err);
        }

    }

    public class PaymentsAccountTests : PaymentsTestBase
    {
        [Fact]
        public void AccountIsCreatedAndReadBackWithItsSigningKey()
        {
            // An unseeded fixture, so account SN9/AN9 does not exist until the first create. The
            // second create with the same serial and account number gets 409.
            using (var fresh = new PaymentsFixture(seeded: false))
            {
                var location = (string)fresh.Json("piCreateAccount", "SN9", "AN9", "owner@example.test")["location"];
                Assert.StartsWith(fresh.Endpoint + "api/accounts/", location);
                var account = fresh.Json("piGetAccount", "SN9", "AN9");
                // The account id is the last path segment of the returned location.
                Assert.Equal(location.Split('/').Last(), (string)account["accountId"]);
                Assert.False(string.IsNullOrEmpty((string)account["signingKey"]));
                // The verb stores the signing key it read, and the stored copy matches it.
                Assert.Equal((string)account["signingKey"], (string)fresh.Stored["signingKey"]);
                var (exit, _, err) = fresh.Run("piCreateAccount", "SN9", "AN9", "owner@example.test");
                Assert.Equal(1, exit);
                Assert.Contains("PI error 409: alreadyExists", err);
            }
        }

        [Fact]
        public void SigningKeyIsResetAndManuallyReset()
        {
            var reset = pi.Json("piResetKey", "account", "AC1", "admin@example.test");
            Assert.Equal("reset", (string)reset["instructionType"]);
            var afterReset = (string)pi.Json("piGetAccount", "SN1", "AN1")["signingKey"];
            Assert.NotEqual(PaymentsFixture.SeedKey, afterReset);
            // A serial reset with an email other than the account's admin is refused, and the
            // error names adminEmail.
            AssertRefused("adminEmail", "piResetKey", "serial", "SN1", "someone@example.test");

            Assert.Contains("/api/accounts/instructions/", (string)pi.Json("piManualKeyReset", "serial", "SN1", "admin@example.test")["location"]);
            Assert.Contains("/api/accounts/instructions/", (string)pi.Json("piManualKeyReset", "account", "AC1")["location"]);
            // The manual resets issue a new key; it is read back and stored.
            var newKey = (string)pi.Json("piGetSigningKey")["signingKey"];
            Assert.NotEqual(afterReset, newKey);
            Assert.Equal(newKey, (string)pi.Stored["signingKey"]);
            Assert.NotNull(pi.Json("piServerTime")["serverTime"]);
        }

        [Fact]
        public void CompanyIsCreatedAndFoundByIdAndBySageCompanyId()
        {
            var created = pi.Json("piCreateCompany", "New Co", "S2");
            var id = (string)created["companyId"];
            Assert.Equal(id, (string)pi.Stored["companyId"]);
            Assert.Equal("New Co", (string)pi.Json("piGetCompany", id)["sageCompanyName"]);
            // "sage" makes the lookup go by Sage company id instead of company id.
            Assert.Equal(id, (string)pi.Json("piGetCompany", "sage", "S2")["companyId"]);
            AssertRefused("PI error 404: notFound", "piGetCompany", "sage", "S404");
        }

        [Fact]
        public void IntegrationSetupUrlAndReusableLink()
        {
            // The returned setupUri carries the @ as %40, while the request path as logged shows a
            // plain @.
            Assert.Contains("initialView=login&email=a%40b.test", (string)pi.Json("piIntegrationSetup", "login", "a@b.test")["setupUri"]);
            Assert.Equal("/api/integrations/gocardless/setup?initialView=login&email=a@b.test", LastGet());
            Assert.Equal("actionRequired", (string)pi.Json("piGetCompany", "CO1")["integrations"][0]["verificationStatus"]);

            var link = (string)pi.Json("piReusableLink", "create", "gocardless")["reusableLink"];
            Assert.Equal(link, (string)pi.Json("piReusableLink", "get", "gocardless")["reusableLink"]);
            pi.Json("piReusableLink", "delete", "gocardless");
            AssertRefused("PI error 404: notFound", "piReusableLink", "get", "gocardless");
        }

        [Fact]
        public void IntegrationReturnUrlIsChecked()
        {
            // Status matches case-sensitively: "Success" gives "no result". The percent-encoded
            // description comes back unescaped.
            Assert.Equal("success", pi.Run("piCheckReturnUrl", "http://app.test/done?status=success").Out.Trim());
            Assert.Equal("failure: access_denied (Customer cancelled)", pi.Run("piCheckReturnUrl", "http://app.test/done?status=failure&error=access_denied&description=Customer%20cancelled").Out.Trim());
            Assert.Equal("no result", pi.Run("piCheckReturnUrl", "http://app.test/done?status=Success").Out.Trim());
        }

        [Fact]
        public void ServerTimeIsRead()
        {
            var time = (DateTime)pi.Json("piServerTime")["serverTime"];
            // Compared in UTC, within one minute either way of the local clock.
            Assert.InRange(time.ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void RequestWithAWrongSignatureIsRefusedAndItsErrorShown()
        {
            // Switches to a key the service does not accept; the service's error code and message
            // both reach standard error.
            pi.UseAccount("d3Jvbmcta2V5");
            AssertRefused("PI error 401: invalidSignature (The request signature is missing or does not match)", "piGetMandate", "MD1");
        }

        [Fact]
        public void MissingBaseEndpointIsRefused()
        {
            // An empty endpoint fails in the client with an ArgumentNullException naming
            // baseEndpoint, before any request is sent.
            pi.Endpoint = "";
            var (exit, _, err) = pi.Run("piServerTime");
            Assert.Equal(1, exit);
            Assert.Contains("ArgumentNullException", err);
            Assert.Contains("baseEndpoint", err);
        }
    }

    public class PaymentsMandateTests : PaymentsTestBase
    {
        [Fact]
        public void MandateIsCreatedReadMailedAndCancelled()
        {
            // Optional fields are given as key=value arguments; sendEmail=yes adds a sendEmail
            // instruction to the result.
            var created = pi.Json("piCreateMandate", "gocardless", "reference=M-100", "customerReference=NEW1", "firstName=Cat", "email=cat@example.test", "sendEmail=yes");
            var id = (string)created["mandateId"];
            Assert.Equal("pendingCustomerApproval", (string)created["status"]);
            Assert.Equal("sendEmail", (string)created["instructions"][0]["instructionType"]);
            var read = pi.Json("piGetMandate", id);
            Assert.Equal("M-100", (string)read["mandateReference"]);
            Assert.Equal("NEW1", (string)read["customer"]["customerReference"]);
            Assert.Equal("sendEmail", (string)pi.Json("piSendMandateEmail", id)["instructionType"]);
            Assert.Equal("cancel", (string)pi.Json("piCancelMandate", id)["instructionType"]);
            Assert.Equal("cancelled", (string)pi.Json("piGetMandate", id)["status"]);
            // Once the mandate is cancelled, emailing it is refused with invalidState.
            AssertRefused("PI error 409: invalidState", "piSendMandateEmail", id);
        }

        /// <summary>
        /// Each case's arguments are joined with '|'. The verb-level forms omit page 0 / size 20,
        /// "page" sends pageNumber=0, and "filters" drops pageNumber=0 and size=20. requestedSince
        /// loses its Z and is sent as requestedDateSince.
        /// </summary>
        [Theory]
        [InlineData("customerId|CU2", "?customerId=CU2", 2)]
        [InlineData("customerReference|REF1|2|5", "?customerReference=REF1&pageNumber=2&size=5", 1)]
        [InlineData("customerReference|REF1|0|20", "?customerReference=REF1", 1)]
        [InlineData("status|cancelled", "?status=cancelled", 1)]
        [InlineData("requestedSince|2024-03-01T00:00:00Z", "?requestedDateSince=2024-03-01T00:00:00", 2)]
        [InlineData("page|0", "?pageNumber=0", 3)]
        [InlineData("pageAndSize|0|20", "?pageNumber=0&size=20", 3)]
        [InlineData("filters|customerId=CU2|origin=provider|pageNumber=0|size=20", "?customerId=CU2&origin=provider", 1)]
        [InlineData("filters", "", 3)]
        public void MandateQueriesSendEachFilterAndPagingRule(string verbArgs, string query, int total)
        {
            var result = pi.Json(new[] { "piQueryMandates" }.Concat(verbArgs.Split('|')).ToArray());
            Assert.Equal("/api/direct-debit/mandates" + query, LastGet());
            Assert.Equal(total, (int)result["totalElements"]);
            // Expected page length is total minus the earlier pages, capped at size and floored at
            // 0. For example, total 1, page 2, size 5 gives 1 − 10 = −9, so 0 mandates.
            Assert.Equal(Math.Max(0, Math.Min(total - (int)result["pageNumber"] * (int)result["size"], (int)result["size"])), ((JArray)result["mandates"]).Count);
        }

        [Fact]
        public void UnknownQueryParameterIsRefused()
        {
            // "raw" sends the parameter unchanged; pageSize is not a name the service accepts, so
            // it answers 400.
            AssertRefused("PI error 400: invalidQueryParameter", "piQueryMandates", "raw", "pageSize=3");
        }

    }

    public class PaymentsPaymentTests : PaymentsTestBase
    {
        [Fact]
        public void PaymentIsCreatedReadQueriedCancelledAndRetried()
        {
            var created = pi.Json("piCreatePayment", "MD1", "2500", "GBP", "chargeDate=2027-01-15", "invoiceReference=INV-9");
            var id = (string)created["paymentId"];
            Assert.Equal("pendingSubmission", (string)created["status"]);
            var read = pi.Json("piGetPayment", id);
            Assert.Equal(2500, (int)read["amount"]["requestAmount"]);
            // The JSON text of the token, without quotes, is checked by prefix, so a date token
            // and a date string both pass.
            Assert.StartsWith("2027-01-15", read["chargeDate"].ToString(Newtonsoft.Json.Formatting.None).Trim('"'));
            Assert.Equal(id, (string)pi.Json("piQueryPayments", "invoiceReference", "INV-9")["payments"][0]["paymentId"]);
            Assert.Equal("cancel", (string)pi.Json("piCancelPayment", id)["instructionType"]);
            // A second cancel of the same payment is refused.
            AssertRefused("PI error 409: invalidState", "piCancelPayment", id);

            Assert.Equal("retry", (string)pi.Json("piRetryPayment", "PM2")["instructionType"]);
            var retried = pi.Json("piGetPayment", "PM2");
            Assert.Equal("pendingSubmission", (string)retried["status"]);
            // A retry puts PM2 back to pendingSubmission and counts it once. PM1 and MD3 are
            // seeded in states that refuse retry and new payments.
            Assert.Equal(1, (int)retried["retriesCount"]);
            AssertRefused("PI error 409: invalidState", "piRetryPayment", "PM1");
            AssertRefused("PI error 409: invalidState", "piCreatePayment", "MD3", "100", "GBP");
        }

        [Theory]
        [InlineData("mandateId|MD1", "?mandateId=MD1", 2)]
        [InlineData("status|paidOut", "?status=paidOut", 2)]
        [InlineData("settlementId|ST1", "?settlementId=ST1", 2)]
        [InlineData("customerId|CU2", "?customerId=CU2", 1)]
        [InlineData("customerReference|REF1", "?customerReference=REF1", 2)]
        [InlineData("createdSince|2024-03-15T00:00:00Z", "?createdDateSince=2024-03-15T00:00:00", 2)]
        [InlineData("pageAndSize|1|2", "?pageNumber=1&size=2", 3)]
        [InlineData("filters|mandateId=MD1|status=failed", "?mandateId=MD1&status=failed", 1)]
        public void PaymentQueriesSendEachFilter(string verbArgs, string query, int total)
        {
            var result = pi.Json(new[] { "piQueryPayments" }.Concat(verbArgs.Split('|')).ToArray());
            Assert.Equal("/api/direct-debit/payments" + query, LastGet());
            Assert.Equal(total, (int)result["totalElements"]);
        }

        [Fact]
        public void CustomerIsReadAndPatched()
        {
            var customer = pi.Json("piGetCustomer", "CU1");
            Assert.Equal("Ann", (string)customer["firstName"]);
            // Only the fields given are sent. firstName and address1 keep their values after
            // lastName and city change.
            var patched = pi.Json("piPatchCustomer", "CU1", "lastName=Jones", "city=Leeds");
            Assert.Equal("Jones", (string)patched["lastName"]);
            Assert.Equal("Ann", (string)patched["firstName"]);
            Assert.Equal("Leeds", (string)patched["address"]["city"]);
            Assert.Equal("1 High St", (string)pi.Json("piGetCustomer", "CU1")["address"]["address1"]);
        }

        [Fact]
        public void SettlementsAreReadAndQueried()
        {
            var settlement = pi.Json("piGetSettlement", "ST1");
            Assert.Equal(2000, (int)settlement["amount"]);
            Assert.Equal("GC-ST1", (string)settlement["reference"]);
            // createdSince loses its Z and is sent as createdDateSince; only ST2 falls after it.
            Assert.Equal("ST2", (string)pi.Json("piQuerySettlements", "createdSince", "2024-06-01T00:00:00Z")["settlements"].Single()["settlementId"]);
            Assert.Equal("/api/direct-debit/settlements?createdDateSince=2024-06-01T00:00:00", LastGet());
            // size=1 is sent without a pageNumber, so the page holds only the first settlement,
            // ST1.
            var page = pi.Json("piQuerySettlements", "filters", "origin=api", "size=1");
            Assert.Equal("/api/direct-debit/settlements?origin=api&size=1", LastGet());
            Assert.Equal("ST1", (string)page["settlements"].Single()["settlementId"]);
            AssertRefused("PI error 404: notFound", "piGetSettlement", "ST404");
        }
    }
}
