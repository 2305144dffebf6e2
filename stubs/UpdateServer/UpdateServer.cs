// Stand-in for the vendor's software update server (the update feed and packages 033's model reads): a
// static file server on 127.0.0.1 over a folder. A missing file answers 404.
// Usage: UpdateServer <folder> [port]   (port 0 or none: a free one); prints its address and each request,
// serves until it is stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UpdateServer
{
    public sealed class FileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;

        public FileServer(string root, int port = 0)
        {
            _root = Path.GetFullPath(root);
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address { get; private set; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                new Thread(() => Answer(context)) { IsBackground = true }.Start();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = Path.GetFullPath(Path.Combine(_root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            HttpListenerResponse response = context.Response;
            try
            {
                if (!path.StartsWith(_root) || !File.Exists(path))
                {
                    response.StatusCode = 404;
                }
                else
                {
                    byte[] data = File.ReadAllBytes(path);
                    response.ContentType = path.EndsWith(".xml") ? "text/xml" : "application/octet-stream";
                    response.ContentLength64 = data.Length;
                    if (context.Request.HttpMethod != "HEAD") response.OutputStream.Write(data, 0, data.Length);
                }
                Console.WriteLine("{0} {1} {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, response.StatusCode);
            }
            catch (Exception) { }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: UpdateServer <folder> [port]");
                return 1;
            }
            using (FileServer server = new FileServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine("serving {0} at {1}", Path.GetFullPath(args[0]), server.Address);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
