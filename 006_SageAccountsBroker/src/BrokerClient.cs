/*
 * Asks a remote web service over HTTPS for the account number that matches a serial and an
 * activation key. It trusts the reply only after checking its XML signature against an embedded
 * RSA public key. GetAccountNumber reports back through ref flags: it sets responseReceived once
 * the call returns, sets signatureVerified from IsSignatureValid, and then sets accountNumber or
 * block from the signed content. Any exception is written to the console, and any ref value not
 * yet set keeps what the caller passed in.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.ServiceModel;

namespace Sage.Accounts.Broker
{
    // This class is used in Product Verification. It will verify the response from the broker web service.
    public class BrokerClient
    {
        private const string VERIFY_URL = "ws.vendor.example/Sage50Broker.asmx";
        /// <summary>
        /// Given in seconds and applied to the open, send, receive and close timeouts alike, so
        /// each one is 10 s.
        /// </summary>
        private const int TIMEOUT = 10;

        public BrokerClient()
        {
        }

        /// <summary>
        /// The flags are only ever set, never reset, so callers should initialise them before the
        /// call.
        /// </summary>
        public void GetAccountNumber(string serial, string activationKey, ref string accountNumber, ref bool responseReceived, ref bool signatureVerified, ref bool block)
        {
            string WSEndpoint = "https" + "" + "://" + VERIFY_URL;

            // Transport mode requires the https scheme assembled above.
            System.ServiceModel.BasicHttpBinding httpBinding = new System.ServiceModel.BasicHttpBinding(BasicHttpSecurityMode.Transport);
            httpBinding.SendTimeout = TimeSpan.FromSeconds(TIMEOUT);
            httpBinding.OpenTimeout = TimeSpan.FromSeconds(TIMEOUT);
            httpBinding.CloseTimeout = TimeSpan.FromSeconds(TIMEOUT);
            httpBinding.ReceiveTimeout = TimeSpan.FromSeconds(TIMEOUT);

            EndpointAddress endpointAddress = new EndpointAddress(WSEndpoint);

            //Web Service Proxy
            try
            {
                Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoapClient broker = new Accounts.Broker.Sage50Broker.Sage50BrokerSoapClient(httpBinding,
                    endpointAddress);

                //Authentication Header
                Sage.Accounts.Broker.Sage50Broker.AuthHeader authhead = new Accounts.Broker.Sage50Broker.AuthHeader();

                // authhead goes out empty, and the proxy replaces it with the header returned in
                // the reply.
                XmlNode Node = broker.GetAccountNumberBySerialNumberActivationKey(ref authhead, serial, activationKey); 
                // Set before verification, so a caller can tell an unsigned reply apart from a
                // failed call.
                responseReceived = true;

                signatureVerified = IsSignatureValid(Node);
                if(signatureVerified)
                {
                    // The leading // searches the reply's whole document, so the first
                    // AccountNumber element found is used.
                    XmlNode accNode = Node.SelectSingleNode("//AccountNumber");

                    if (accNode != null && !String.IsNullOrEmpty(accNode.InnerText))
                        accountNumber = accNode.InnerText;
                    else
                    {
                        // Checked only when there is no non-empty account number, and only the
                        // exact text "1" sets block to true.
                        XmlNode blockNode = Node.SelectSingleNode("//BlockResponse");
                        if (blockNode != null && blockNode.InnerText != null)
                            block = blockNode.InnerText == "1";
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns true if signature of BrokerResponse node is valid, otherwise false.
        /// </summary>
        /// <param name="brokerResponse">The broker response XML node</param>
        /// <returns>True or false</returns>
        private bool IsSignatureValid(XmlNode brokerResponse)
        {            
            XmlDocument doc = new XmlDocument();
            // With a null resolver, external resources referenced by the XML are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(brokerResponse.OuterXml);

            var signedXml = new SignedXml(doc);
            XmlNodeList nodeList = doc.GetElementsByTagName("Signature");

            // Zero or several Signature elements both give false.
            if (nodeList.Count == 1)
            {
                signedXml.LoadXml((XmlElement)nodeList[0]);

                return signedXml.CheckSignature(VerifyingKey);
            }
            return false;
        }

        private static string PublicKey
        {
            get
            {
                return "<RSAKeyValue><Modulus>si3nrh39a0Y5Pe0W9eTw0FKubg6ounDFSGIjkiTTjbiFWFdiS8qlYRpL+HkDsKxfcATNwdXMOhhCFQBnRCpchqVMQYxSeODVwbjhqb42Q+fuXe58jjZn3YFaTMG8sFmn4Uco4Nh7xiHOzYJhhdOMzz4l+UY5kywP1/MukiM5tmE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            }
        }

        //NOTE: Same Key must be used in Signer class of Broker Web Service.
        private static AsymmetricAlgorithm VerifyingKey
        {
            get
            {                
                // PersistKeyInCsp set to false keeps the imported key from being stored in the key
                // container.
                var csp = new RSACryptoServiceProvider(new CspParameters()) { PersistKeyInCsp = false };
                csp.FromXmlString(PublicKey);

                return csp;
            }
        }
    }
 }
