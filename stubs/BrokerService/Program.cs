// Stand-in for the vendor's broker web service (Sage50Broker.asmx, SOAP 1.1 over https), which part 006's
// BrokerClient asks for the account number of a serial number and activation key. It listens on 127.0.0.1
// with the TLS certificate it is given and answers GetAccountNumberBySerialNumberActivationKey from a data
// file of replies (see replies.xml). It holds no signing key: its replies carry only what the data file holds.
// Usage: BrokerService <port> <certificate.pfx> <replies.xml>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace BrokerService
{
    public static class Program
    {
        const string Ns = "http://ws.vendor.example";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Operation = "GetAccountNumberBySerialNumberActivationKey";

        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: BrokerService <port> <certificate.pfx> <replies.xml>");
                return 2;
            }
            var certificate = new X509Certificate2(args[1], "");
            var replies = new XmlDocument();
            replies.Load(args[2]);
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("broker stand-in listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client.GetStream(), certificate, replies);
                    }
                    catch (Exception e) when (e is IOException || e is System.Security.Authentication.AuthenticationException || e is XmlException)
                    {
                        Console.WriteLine("broker stand-in: " + e.Message);
                    }
                }
            }
        }

        // One request per connection: reads the HTTP request, answers it and closes.
        static void Serve(Stream stream, X509Certificate2 certificate, XmlDocument replies)
        {
            using (var ssl = new SslStream(stream))
            {
                ssl.AuthenticateAsServer(certificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string line;
                ReadLine(ssl);
                while ((line = ReadLine(ssl)).Length > 0)
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                        headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    Write(ssl, "HTTP/1.1 100 Continue\r\n\r\n");
                headers.TryGetValue("Content-Length", out var length);
                var body = new byte[int.Parse(length ?? "0")];
                for (int read = 0, n; read < body.Length; read += n)
                    if ((n = ssl.Read(body, read, body.Length - read)) == 0)
                        throw new IOException("request body cut short");

                headers.TryGetValue("SOAPAction", out var action);
                string status = "200 OK", answer;
                if (action?.Trim('"') != Ns + "/" + Operation)
                {
                    Console.WriteLine("broker stand-in: " + action + " is not served");
                    status = "500 Internal Server Error";
                    answer = Fault("soap:Client", "The stand-in serves " + Operation + " only.");
                }
                else
                {
                    var request = new XmlDocument();
                    request.LoadXml(Encoding.UTF8.GetString(body));
                    string serial = Value(request, "serialNumber"), key = Value(request, "activationKey");
                    var reply = replies.DocumentElement.SelectNodes("Reply").Cast<XmlElement>().FirstOrDefault(r =>
                        (!r.HasAttribute("SerialNumber") || r.GetAttribute("SerialNumber") == serial) &&
                        (!r.HasAttribute("ActivationKey") || r.GetAttribute("ActivationKey") == key));
                    Console.WriteLine("broker stand-in: " + Operation + " serial=" + serial + " key=" + key + " -> " + (reply == null ? "no reply" : reply.InnerXml));
                    if (reply == null)
                    {
                        status = "500 Internal Server Error";
                        answer = Fault("soap:Server", "No reply for this serial number and activation key.");
                    }
                    else
                        answer = Envelope(w =>
                        {
                            w.WriteStartElement(Operation + "Response", Ns);
                            w.WriteStartElement(Operation + "Result", Ns);
                            foreach (XmlNode node in reply.ChildNodes)
                                node.WriteTo(w);
                            w.WriteEndElement();
                            w.WriteEndElement();
                        });
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                Write(ssl, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                ssl.Write(bytes);
                ssl.Flush();
            }
        }

        static string Value(XmlDocument request, string name)
        {
            return request.GetElementsByTagName(name, Ns).Cast<XmlNode>().FirstOrDefault()?.InnerText;
        }

        static string Fault(string code, string message)
        {
            return Envelope(w =>
            {
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", message);
                w.WriteEndElement();
            });
        }

        static string Envelope(Action<XmlWriter> writeBody)
        {
            var text = new StringBuilder();
            using (var w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                writeBody(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) != '\n'; )
            {
                if (b < 0)
                    throw new IOException("connection closed in the request head");
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }

        static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
