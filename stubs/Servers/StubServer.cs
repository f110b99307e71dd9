// Stand-in for the outside REST services that the project calls: one HttpListener on 127.0.0.1,
// each service under its own path prefix (/pro/, /medic/, /dalverex/, /gelbeliste/, /update/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Servers
{
    /// <summary>
    /// A part of the stand-in server, answering the requests under its prefix.
    /// </summary>
    public interface IStubService
    {
        /// <param name="context">The request and its response.</param>
        /// <param name="path">The request path after the service's prefix, without a leading slash.</param>
        void Handle(HttpListenerContext context, string path);
    }

    public sealed class StubServer : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly Dictionary<string, IStubService> _Services;

        public int Port { get; }

        public string BaseUrl => $"http://127.0.0.1:{Port}/";

        /// <param name="port">Port on 127.0.0.1.</param>
        /// <param name="updateFolder">Folder with the update server's files ({branch}/Update.json, {branch}/{system}/{file}).</param>
        public StubServer(int port, string updateFolder = null)
        {
            Port = port;
            var dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            var dalverex = new DalverexService(dataFolder);
            _Services = new Dictionary<string, IStubService>(StringComparer.OrdinalIgnoreCase)
            {
                ["pro"] = new ProService(dataFolder),
                ["medic"] = new MedicService(dataFolder, dalverex),
                ["dalverex"] = dalverex,
                ["gelbeliste"] = new GelbeListeService(dalverex),
                ["update"] = new UpdateServer(updateFolder ?? Path.Combine(dataFolder, "update"))
            };
            _Listener.Prefixes.Add(BaseUrl);
            _Listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// A free port on 127.0.0.1.
        /// </summary>
        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void Listen()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                var path = context.Request.Url.AbsolutePath.TrimStart('/');
                var slash = path.IndexOf('/');
                var prefix = slash < 0 ? path : path.Substring(0, slash);
                if (_Services.TryGetValue(prefix, out var service))
                    service.Handle(context, slash < 0 ? string.Empty : path.Substring(slash + 1));
                else
                    WriteText(context, 404, "not found");
            }
            catch (Exception ex)
            {
                try
                {
                    WriteText(context, 500, ex.ToString());
                }
                catch (Exception)
                {
                    // the client has gone
                }
            }
            finally
            {
                context.Response.Close();
            }
        }

        public static string ReadBody(HttpListenerContext context)
        {
            using var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8);
            return reader.ReadToEnd();
        }

        public static bool HasContentType(HttpListenerContext context, string mediaType) =>
            (context.Request.ContentType ?? "").Split(';')[0].Trim().Equals(mediaType, StringComparison.OrdinalIgnoreCase);

        public static void WriteJson(HttpListenerContext context, int status, object value) =>
            WriteBytes(context, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));

        public static void WriteText(HttpListenerContext context, int status, string text) =>
            WriteBytes(context, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));

        public static void WriteBytes(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            if (context.Request.HttpMethod != "HEAD")
                context.Response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            _Listener.Stop();
            _Listener.Close();
        }
    }
}
