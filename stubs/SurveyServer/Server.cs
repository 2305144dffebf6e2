// Stand-in for the survey web service (SOAP 1.1, document/literal) that part 039's SurveyProxy calls:
// Alive, GetSurveyParameters, GetSurveyTitle and GetSurveyURL, answered from a data file of live surveys
// (read on every request) and logged one line per request.
// Usage: SurveyServer [port] [surveys.xml]   (default 8741 and the surveys.xml beside the program); Enter at
// the terminal stops it, else it serves until killed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SurveyServer
{
    public class Server
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://ws.vendor.example/SurveyService";
        private static readonly XNamespace Types = "http://ws.surveys.example/SurveyService";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataFile;

        public Server(int port, string dataFile)
        {
            Port = port;
            _dataFile = dataFile;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/SurveyService.asmx"; } }
        public event Action<string> Log;

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            XElement body;
            try
            {
                XElement request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    request = XDocument.Load(reader).Root.Element(Soap + "Body").Elements().First();
                body = Operation(request);
            }
            catch (Exception e)
            {
                status = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
                Write("fault: " + e.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
                new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Child(XElement element, string name)
        {
            XElement child = element == null ? null : element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return child == null ? "" : child.Value;
        }

        /// <summary>The live survey of the request's application, variant, version and type; null when none.</summary>
        private XElement Find(XElement application)
        {
            XDocument data = XDocument.Load(_dataFile);
            return data.Root.Elements("Survey").FirstOrDefault(s => (string)s.Attribute("Application") == Child(application, "Name")
                && (string)s.Attribute("Variant") == Child(application, "Variant") && (string)s.Attribute("Version") == Child(application, "Version")
                && (string)s.Attribute("Type") == Child(application, "Type"));
        }

        private XElement Operation(XElement request)
        {
            string op = request.Name.LocalName;
            XElement application = request.Elements().FirstOrDefault(e => e.Name.LocalName == "application");
            string key = string.Join("/", new[] { "Name", "Variant", "Version", "Type" }.Select(n => Child(application, n)));
            XElement survey = Find(application);
            string attempt = Child(request, "timesLaunched");
            object result;
            switch (op)
            {
                case "Alive":
                    result = survey != null ? "true" : "false";
                    break;
                case "GetSurveyParameters":
                    if (survey == null) throw new InvalidOperationException("no live survey for " + key);
                    result = new[] { "DefaultDeferDays", "DaysBeforePrompt", "RunsBeforePrompt", "DaysBeforeFirstPrompt" }
                        .Select(n => new XElement(Types + n, (int)survey.Attribute(n))).ToArray();
                    break;
                case "GetSurveyTitle":
                    if (survey == null) throw new InvalidOperationException("no live survey for " + key);
                    result = (string)survey.Attribute("Title");
                    break;
                case "GetSurveyURL":
                    XElement data = request.Elements().FirstOrDefault(e => e.Name.LocalName == "ud");
                    foreach (string part in new[] { "Environment", "DesktopApps", "Application" })
                    {
                        XElement pairs = data == null ? null : data.Elements().FirstOrDefault(e => e.Name.LocalName == part);
                        Write("  " + part + ": " + (pairs == null ? "" : string.Join("; ", pairs.Elements().Select(p => Child(p, "Name") + "=" + Child(p, "Value")))));
                    }
                    result = survey == null ? "" : ((string)survey.Attribute("Url")).Replace("{attempt}", attempt)
                        .Replace("{locale}", Uri.EscapeDataString(Child(request, "locale"))).Replace("{serial}", Uri.EscapeDataString(Child(request, "serialNumber")));
                    break;
                default:
                    throw new InvalidOperationException("unknown operation " + op);
            }
            Write(op + " " + key + (attempt.Length > 0 ? " attempt " + attempt : "") + ": " + (result is string ? result : "parameters"));
            return new XElement(Service + (op + "Response"), new XElement(Service + (op + "Result"), result));
        }

        private void Write(string line)
        {
            if (Log != null) Log(line);
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8741;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "surveys.xml");
            Server server = new Server(port, data);
            server.Log += line => Console.WriteLine(line);
            server.Start();
            Console.WriteLine("survey service on {0} ({1}); Enter stops it", server.Url, data);
            // its input not a terminal (a script, `&`, </dev/null) or ended: it serves until killed
            if (Console.IsInputRedirected || Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
            return 0;
        }
    }
}
