/*
 * Builds payment links for customer documents. CreateSagePayButton writes the document details as
 * compact XML, encrypts that text with a fixed key and IV, and appends the result to a configured
 * landing page URL. CreateSagePaymentInvoiceButton formats a GUID payments id into a configured
 * URL template and returns it only when it is an absolute http or https URI, otherwise null. Both
 * methods are static and keep no state.
 */
using System;
using Sage.Expressions;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;

namespace Sage.Expressions.Line50
{
    [Sage.Expressions.FunctionLibrary(FunctionLibraryOptions.Plugin)]
    [ComVisible(false)]
    public class PayNow
    {
        public static string CreateSagePayButton(string sSagePayVendorId, string sCustomerRef, long invoiceNumber, double amount, DateTime date, string currency, string format, string companyID)
        {
            string sURL = new Sage.Intergration.SagePay.Payments.Configuration().ServerInfo.SagePayLandingPage;

            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.Formatting = Formatting.None;
            // format must be non-null because ToLower on null throws. The match ignores case, and
            // only "invoice" also writes the invoice number ahead of the shared elements.
            switch (format.ToLower())
            {
                case "invoice":
                    writer.WriteStartElement("Invoice");
                    writer.WriteElementString("InvNo", invoiceNumber.ToString());
                    break;
                case "letter":
                    writer.WriteStartElement("Letter");
                    break;
                case "statement":
                    writer.WriteStartElement("Statement");
                    break;
            }
            writer.WriteElementString("Vendor", sSagePayVendorId);
            writer.WriteElementString("CustRef", sCustomerRef);
            // The amount always has two decimals, so 12.5 becomes 12.50; the decimal separator and
            // the date format follow the current culture.
            writer.WriteElementString("Amount", amount.ToString("0.00"));
            writer.WriteElementString("Date", date.ToShortDateString());
            writer.WriteElementString("Currency", currency);
            writer.WriteElementString("Company", companyID);
            // Closes the root element opened by the switch. The writer is closed before
            // sw.ToString() so that all output is flushed into the string.
            writer.WriteEndElement();
            writer.Close();

            Sage.cryptography.StringCipher cipher = new Sage.cryptography.StringCipher();
            cipher.KeyFromHex = "<ENCRYPTION_KEY_HEX>";
            cipher.IV = "<ENCRYPTION_IV_HEX>";

            sURL += cipher.Encrypt(sw.ToString());

            return sURL;
        }

        public static string CreateSagePaymentInvoiceButton(string paymentsId)
        {
            Guid guid = Guid.Empty;

            // A paymentsId that is not a GUID goes straight to null; otherwise the caller's string
            // is substituted into the template by String.Format.
            if (Guid.TryParse(paymentsId, out guid))
            {
                Sage.Expressions.Line50.InvoiceIntegration.Configuration configuration =
                    new InvoiceIntegration.Configuration();
                Uri onlinePaymentUri;

                if ((configuration.ServerInfo != null) &&
                        (Uri.TryCreate(
                        String.Format(configuration.ServerInfo.SagePaymentInvoicesUrl, paymentsId),
                        UriKind.Absolute, out onlinePaymentUri)))
                {
                    // Absolute URIs with any other scheme are rejected, so null is returned for
                    // them.
                    if ((onlinePaymentUri.Scheme == Uri.UriSchemeHttp) || (onlinePaymentUri.Scheme == Uri.UriSchemeHttps))
                    {
                        return onlinePaymentUri.ToString();
                    }
                }
            }
            return null;
        }
    }
}
