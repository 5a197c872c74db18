using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace Selvivik.TellMeMore.Hosting
{
    /// <summary>
    /// Local web server of the desktop browser: serves the site folder (the Website folder beside
    /// the executable) on http://127.0.0.1:port/ through ASP.NET. The site runs in an application
    /// domain made by ApplicationHost, and the listener runs in that domain too, so that only the
    /// port and paths cross the domain boundary. The executable has to be found from that domain:
    /// on Mono put its folder on MONO_PATH (or copy it into Website\bin).
    /// </summary>
    public class Server
    {
        private int _port;
        private string _virtualPath;
        private string _physicalPath;
        private Host _host;

        public Server(int port, string virtualPath, string physicalPath)
        {
            _port = port;
            _virtualPath = virtualPath;
            _physicalPath = Path.GetFullPath(physicalPath);
        }

        public void Start()
        {
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), _virtualPath, _physicalPath);
            _host.Start(_port, _virtualPath, _physicalPath);
        }

        public void Stop()
        {
            if (_host != null)
            {
                _host.Stop();
                _host = null;
            }
        }
    }

    /// <summary>
    /// Runs inside the site's application domain: accepts the requests and hands each one to
    /// HttpRuntime.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        private HttpListener _listener;
        private string _virtualPath;
        private string _physicalPath;

        public override object InitializeLifetimeService()
        {
            // Lives as long as the server.
            return null;
        }

        public void Start(int port, string virtualPath, string physicalPath)
        {
            _virtualPath = virtualPath;
            _physicalPath = physicalPath;
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _listener.BeginGetContext(new AsyncCallback(OnContext), null);
        }

        public void Stop()
        {
            _listener.Close();
            HttpRuntime.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(new AsyncCallback(OnContext), null);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }
            HttpRuntime.ProcessRequest(new Request(context, _virtualPath, _physicalPath));
        }
    }

    /// <summary>
    /// One request of the listener, seen by ASP.NET. The response is kept until the request ends,
    /// then sent with its length.
    /// </summary>
    public class Request : SimpleWorkerRequest
    {
        private HttpListenerContext _context;
        private string _virtualPath;
        private string _physicalPath;
        private byte[] _body;
        private MemoryStream _response = new MemoryStream();
        private bool _ended;

        public Request(HttpListenerContext context, string virtualPath, string physicalPath)
            : base(virtualPath, physicalPath, String.Empty, String.Empty, null)
        {
            _context = context;
            _virtualPath = virtualPath;
            _physicalPath = physicalPath;
            using (MemoryStream body = new MemoryStream())
            {
                if (context.Request.HasEntityBody)
                {
                    context.Request.InputStream.CopyTo(body);
                }
                _body = body.ToArray();
            }
        }

        public override string GetUriPath() { return _context.Request.Url.AbsolutePath; }
        public override string GetFilePath() { return _context.Request.Url.AbsolutePath; }
        public override string GetPathInfo() { return String.Empty; }
        public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }
        public override string GetQueryString() { return _context.Request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return _context.Request.RawUrl; }
        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + _context.Request.ProtocolVersion.ToString(2); }
        public override string GetProtocol() { return "http"; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return _context.Request.Url.Host; }
        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override string MapPath(string virtualPath)
        {
            string relative = virtualPath;
            if (relative.StartsWith(_virtualPath, StringComparison.OrdinalIgnoreCase))
            {
                relative = relative.Substring(_virtualPath.Length);
            }
            relative = relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(_physicalPath, relative);
        }

        public override string GetKnownRequestHeader(int index)
        {
            return _context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return _context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> headers = new List<string[]>();
            foreach (string name in _context.Request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new string[] { name, _context.Request.Headers[name] });
                }
            }
            return headers.ToArray();
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "content-length":
                case "transfer-encoding":
                case "connection":
                case "keep-alive":
                    // set by the listener when the response is sent
                    break;
                case "content-type":
                    _context.Response.ContentType = value;
                    break;
                default:
                    _context.Response.Headers.Add(name, value);
                    break;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _response.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (FileStream file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        private void SendResponseFromStream(Stream file, long offset, long length)
        {
            if (length < 0)
            {
                length = file.Length - offset;
            }
            file.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[64 * 1024];
            while (length > 0)
            {
                int read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                if (read == 0)
                    break;
                _response.Write(buffer, 0, read);
                length -= read;
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
            if (finalFlush)
            {
                End();
            }
        }

        public override void EndOfRequest()
        {
            End();
        }

        public override void CloseConnection()
        {
            End();
        }

        private void End()
        {
            if (_ended)
                return;
            _ended = true;
            try
            {
                _context.Response.ContentLength64 = _response.Length;
                _response.WriteTo(_context.Response.OutputStream);
                _context.Response.OutputStream.Close();
            }
            catch (HttpListenerException)
            {
            }
            finally
            {
                _context.Response.Close();
            }
        }
    }
}
