/*
 * Runs a small HTTP server on a loopback port for tests. The constructor picks a free port, starts
 * an HttpListener on it and launches a background loop that serves one request at a time. Tests
 * fill Files with bytes keyed by path and read Requests to see which paths were asked for. Dispose
 * stops the listener, which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Snagit.Tests
{
    /// <summary>An HTTP server on 127.0.0.1 that answers each path with the bytes set for it (404 otherwise).</summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        public LoopbackServer()
        {
            BaseUrl = $"http://127.0.0.1:{FreePort()}/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string BaseUrl { get; }

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            // Port 0 lets the system choose an unused port; stopping the probe releases it so the
            // HttpListener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task ServeAsync()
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
                    // GetContextAsync throws once Dispose has stopped the listener, and returning
                    // here ends the serving loop.
                    return;
                }
                // Keys carry no leading slash: a request for /outputs/manifest.xml is recorded and
                // looked up as "outputs/manifest.xml".
                var path = context.Request.Url.AbsolutePath.TrimStart('/');
                Requests.Enqueue(path);
                if (Files.TryGetValue(path, out var body))
                {
                    context.Response.StatusCode = 200;
                    context.Response.ContentLength64 = body.Length;
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
