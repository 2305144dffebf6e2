using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Enterprise.Tests.Installation
{
    // A file server on 127.0.0.1 (a free port) for the transfer tests: serves byte arrays by path, answers
    // "bytes=N-" ranges with 206 when Ranges is on, and can send slowly so a transfer can be caught mid-way.
    internal sealed class LocalFileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly List<string> RangeRequests = new List<string>();
        public bool Ranges = true;
        public int DelayPerChunkMs;
        public string BaseUrl { get; private set; }

        public LocalFileServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                byte[] data;
                HttpListenerResponse response = context.Response;
                lock (Files)
                {
                    if (!Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out data))
                    {
                        response.StatusCode = 404;
                        response.Close();
                        return;
                    }
                }
                long from = 0;
                string range = context.Request.Headers["Range"];
                if (range != null)
                {
                    lock (RangeRequests) RangeRequests.Add(range);
                }
                if (range != null && Ranges && range.StartsWith("bytes=") && range.EndsWith("-"))
                {
                    from = long.Parse(range.Substring(6, range.Length - 7));
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", from, data.Length - 1, data.Length));
                }
                response.ContentLength64 = data.Length - from;
                for (long at = from; at < data.Length; at += 8192)
                {
                    if (DelayPerChunkMs > 0) Thread.Sleep(DelayPerChunkMs);
                    response.OutputStream.Write(data, (int)at, (int)Math.Min(8192, data.Length - at));
                }
                response.Close();
            }
            catch (Exception)
            {
                // The client went away (a suspended or cancelled transfer).
            }
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }
    }
}
