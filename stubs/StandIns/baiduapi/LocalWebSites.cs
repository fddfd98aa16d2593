// Stand-in for the outside web sites the program reads pages from (Baidu's search pages, the ICP lookup site): an HTTP
// proxy on this machine that answers each request with the page it was given for that address, and keeps what it was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns.Web
{
    public sealed class LocalWebSites : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> pages = new Dictionary<string, string>();
        private readonly List<string> requests = new List<string>();

        public LocalWebSites()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            ProxyAddress = new Uri("http://127.0.0.1:" + port + "/");
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The address to use as the HTTP proxy (WebRequest.DefaultWebProxy) so requests come here.</summary>
        public Uri ProxyAddress { get; private set; }

        /// <summary>The page answered for every address that starts with urlPrefix (the longest prefix wins).</summary>
        public void SetPage(string urlPrefix, string html)
        {
            lock (pages) { pages[urlPrefix] = html; }
        }

        /// <summary>The addresses requested so far.</summary>
        public List<string> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string url = context.Request.RawUrl.StartsWith("http") ? context.Request.RawUrl : context.Request.Url.ToString();
                lock (requests) { requests.Add(url); }
                string page;
                lock (pages)
                {
                    page = pages.Where(p => url.StartsWith(p.Key, StringComparison.OrdinalIgnoreCase)).OrderByDescending(p => p.Key.Length).Select(p => p.Value).FirstOrDefault();
                }
                context.Response.StatusCode = page == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(page ?? string.Empty);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
