/*
 * Runs a minimal HTTP server on a free loopback port and answers from the in-memory Files table.
 * The constructor starts the listener and hands the accept loop to the thread pool. Each request
 * is logged to Hits and then answered on its own pool task, so a request held on HeldPath never
 * stops others from being accepted.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Tests.Zenrivan
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 serving files from memory; it logs the paths asked for and can
    /// hold back the answer for one path until released.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// Keys are paths without the leading slash, in the form Serve produces; Answer reads this
        /// under lock (Files).
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>
        /// Requested paths in arrival order, appended under lock (Hits); a held request is logged
        /// before it is answered.
        /// </summary>
        public readonly List<string> Hits = new List<string>();
        public string HeldPath;
        public readonly ManualResetEventSlim Release = new ManualResetEventSlim();

        readonly HttpListener _listener = new HttpListener();
        readonly string _prefix;

        public LocalServer()
        {
            // Binding port 0 lets the system pick a free port, which is read back and released for
            // the HttpListener prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _prefix = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Url(string path)
        {
            return _prefix + path;
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // GetContextAsync throws once Dispose closes the listener, which is how this
                    // loop ends.
                    return;
                }
                var path = context.Request.Url.AbsolutePath.TrimStart('/');
                lock (Hits)
                    Hits.Add(path);
                var _ = Task.Run(() => Answer(context, path));
            }
        }

        void Answer(HttpListenerContext context, string path)
        {
            // Waits at most 10 seconds, then answers anyway; once Release is set, every later
            // request for HeldPath passes straight through.
            if (path == HeldPath)
                Release.Wait(10000);
            byte[] data;
            lock (Files)
                Files.TryGetValue(path, out data);
            if (data == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            // Set first, so an answer waiting on HeldPath goes on instead of sleeping out its
            // timeout.
            Release.Set();
            _listener.Close();
        }
    }
}
