// Stand-in for the vendor's SData service (a Windows service, absent): an HTTP server on 127.0.0.1 at the
// port of its configuration (Sage.SData.Service.Config) serving the endpoint registry from Endpoints.xml
// beside the configuration file. GET /sdata/$system/registry/-/endpoints returns the feed; PUT of an
// Atom entry there updates the entry with the same url (isBrowsable: the application switched on/off);
// POST /sdata/$service/stop stops the service. It writes what it does to SDataService.log beside the
// configuration file.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Sage.Common.Syndication;
using Sage.SData.Service.Config;

namespace SDataService
{
    public static class Program
    {
        public const string Registry = "/sdata/$system/registry/-/endpoints";

        public static int Main(string[] args)
        {
            ServiceConfiguration config = new ServiceConfiguration();
            config.Load();
            string feedFile = Path.Combine(Path.GetDirectoryName(ServiceConfiguration.FileName), "Endpoints.xml");
            Action<string> log = line => File.AppendAllText(Path.Combine(Path.GetDirectoryName(feedFile), "SDataService.log"), line + Environment.NewLine);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + config.Port + "/sdata/");
            listener.Start();
            log("SData service on port " + config.Port + ", registry " + feedFile);
            for (bool running = true; running;)
            {
                HttpListenerContext context = listener.GetContext();
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                try
                {
                    EndPointFeed feed = new EndPointFeed();
                    if (File.Exists(feedFile))
                        using (Stream stream = File.OpenRead(feedFile)) feed = EndPointFeed.Load(stream);
                    if (path == "/sdata/$service/stop" && context.Request.HttpMethod == "POST")
                        running = false;
                    else if (path == Registry && context.Request.HttpMethod == "GET")
                    {
                        context.Response.ContentType = "application/atom+xml";
                        feed.ToXml().Save(context.Response.OutputStream);
                    }
                    else if (path == Registry && context.Request.HttpMethod == "PUT")
                    {
                        EndPointEntry update = EndPointEntry.FromXml(XElement.Load(context.Request.InputStream));
                        EndPointEntry entry = feed.Entries.FirstOrDefault(e => e.Url == update.Url);
                        if (entry == null)
                            context.Response.StatusCode = 404;
                        else
                        {
                            entry.IsBrowsable = update.IsBrowsable;
                            feed.ToXml().Save(feedFile);
                            log(entry.ApplicationName + " " + (entry.IsBrowsable ? "on" : "off"));
                        }
                    }
                    else
                        context.Response.StatusCode = 404;
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    log(e.Message);
                }
                context.Response.Close();
            }
            listener.Stop();
            log("SData service stopped");
            return 0;
        }
    }
}
