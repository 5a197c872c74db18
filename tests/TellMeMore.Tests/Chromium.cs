using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Debian's headless chromium (/usr/bin/chromium, or TMM_CHROMIUM) with a new empty profile, driven through its
    /// DevTools protocol: one page at a time (the first, or a window opened from it), in which scripts run as the page's own
    /// (Evaluate) and conditions are awaited.
    /// </summary>
    public sealed class Chromium : IDisposable
    {
        private readonly string _profile = Path.Combine(Path.GetTempPath(), "tmm-chromium-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;
        private ClientWebSocket _socket;
        private readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        private int _id;
        private readonly string _port;

        public Chromium()
        {
            Directory.CreateDirectory(_profile);
            _process = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("TMM_CHROMIUM") ?? "/usr/bin/chromium",
                "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking "
                + "--disable-component-update --disable-sync --remote-debugging-port=0 --user-data-dir=" + _profile + " about:blank")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            _process.ErrorDataReceived += (sender, e) => { };
            _process.OutputDataReceived += (sender, e) => { };
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            string portFile = Path.Combine(_profile, "DevToolsActivePort");
            // the file is made before its two lines (the port, the browser's path) are written
            for (int i = 0; i < 300 && !(File.Exists(portFile) && File.ReadAllLines(portFile).Length > 1); i++)
            {
                Thread.Sleep(100);
            }
            _port = File.ReadAllLines(portFile)[0];
            SwitchToWindow("");
        }

        /// <summary>Runs a script in the page, as after a user gesture (a click may open a window), and gives its value (null when it has none).</summary>
        public object Evaluate(string expression)
        {
            dynamic reply = Command("Runtime.evaluate", new { expression, returnByValue = true, userGesture = true });
            // A page that is being replaced answers with an error or without a value.
            dynamic result = reply.ContainsKey("result") ? reply["result"]["result"] : null;
            return result != null && result.ContainsKey("value") ? result["value"] : null;
        }

        /// <summary>
        /// A click of the mouse as the user makes it (the browser's input, not a script's event): moved to the middle of an
        /// element (a script's value, scrolled into view; what it leaves, e.g. a button's tooltip, goes), pressed and
        /// released there; the page finds what lies under that point. An element that is hidden, 0 px or covered there is
        /// not under the mouse: the click fails. Clicked three times, a box's text is selected (as the user does to type
        /// over it); with the right button, the page gets its context menu event.
        /// </summary>
        public void Click(string element, int times = 1, string button = "left")
        {
            string[] at = ((string)Evaluate("(function(e) { e.scrollIntoView({ block: 'center' }); var r = e.getBoundingClientRect(); return (r.left + r.width / 2) + ' ' + (r.top + r.height / 2); })(" + element + ")")).Split(' ');
            double x = double.Parse(at[0], CultureInfo.InvariantCulture), y = double.Parse(at[1], CultureInfo.InvariantCulture);
            Command("Input.dispatchMouseEvent", new { type = "mouseMoved", x, y });
            if (Evaluate("(function(e) { var t = document.elementFromPoint(" + at[0] + ", " + at[1] + "); return !!t && (t == e || e.contains(t)); })(" + element + ")") as bool? != true)
            {
                throw new InvalidOperationException("not under the mouse (hidden, 0 px or covered): " + element + "; under it: "
                    + Evaluate("(function(t) { return t ? t.outerHTML.substring(0, 300) : 'nothing'; })(document.elementFromPoint(" + at[0] + ", " + at[1] + "))"));
            }
            for (int clickCount = 1; clickCount <= times; clickCount++)
            {
                // pressed and released one after the other, as a hand does: the release is not held back until the page has
                // handled the press (a text box's blur that moves the page a moment later would take the click away)
                Command("Input.dispatchMouseEvent", new { type = "mousePressed", x, y, button, clickCount }, false);
                Command("Input.dispatchMouseEvent", new { type = "mouseReleased", x, y, button, clickCount });
            }
        }

        /// <summary>
        /// A drag of the mouse as the user makes it (the browser's input): pressed in the middle of one element, moved and
        /// released in the middle of another (scripts' values; the page is scrolled to show both).
        /// </summary>
        public void Drag(string from, string to)
        {
            string[] at = ((string)Evaluate("(function(a, b) { window.scrollBy(0, (a.getBoundingClientRect().top + b.getBoundingClientRect().bottom - innerHeight) / 2);"
                + " var r = a.getBoundingClientRect(), s = b.getBoundingClientRect(); return [r.left + r.width / 2, r.top + r.height / 2, s.left + s.width / 2, s.top + s.height / 2].join(' '); })("
                + from + ", " + to + ")")).Split(' ');
            double[] p = Array.ConvertAll(at, v => double.Parse(v, CultureInfo.InvariantCulture));
            Command("Input.dispatchMouseEvent", new { type = "mousePressed", x = p[0], y = p[1], button = "left", clickCount = 1 });
            Command("Input.dispatchMouseEvent", new { type = "mouseMoved", x = p[2], y = p[3], button = "left" });
            Command("Input.dispatchMouseEvent", new { type = "mouseReleased", x = p[2], y = p[3], button = "left", clickCount = 1 });
        }

        /// <summary>Keys pressed and released as the user types them (the browser's input), into the element that has the focus.</summary>
        public void Type(string text)
        {
            foreach (char c in text)
            {
                string key = c.ToString();
                int windowsVirtualKeyCode = char.IsLetterOrDigit(c) && c < 128 ? char.ToUpperInvariant(c) : c == ' ' ? 32 : 0;
                Command("Input.dispatchKeyEvent", new { type = "keyDown", key, text = key, windowsVirtualKeyCode });
                Command("Input.dispatchKeyEvent", new { type = "keyUp", key, windowsVirtualKeyCode });
            }
        }

        private dynamic Command(string method, object parameters, bool waitForReply = true)
        {
            int id = ++_id;
            string message = _json.Serialize(new { id, method, @params = parameters });
            _socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            while (waitForReply)
            {
                dynamic reply = _json.DeserializeObject(Receive());
                if (reply.ContainsKey("id") && reply["id"] == id)
                {
                    return reply;
                }
            }
            return null;
        }

        /// <summary>Waits (up to 30 s) until a script's value is true in the page once it has loaded and created its components.</summary>
        public void WaitFor(string condition)
        {
            for (int i = 0; i < 300; i++)
            {
                if (Evaluate("document.readyState == 'complete' && typeof(Sys) != 'undefined' && Sys.Application.get_isInitialized() && !!(" + condition + ")") as bool? == true)
                {
                    return;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(condition);
        }

        /// <summary>Drives from now on the page (the first, or a window opened from it) whose address matches a pattern (awaited up to 30 s).</summary>
        public void SwitchToWindow(string urlPattern)
        {
            for (int i = 0; i < 300; i++)
            {
                foreach (dynamic target in (object[])_json.DeserializeObject(new WebClient().DownloadString("http://127.0.0.1:" + _port + "/json/list")))
                {
                    if (target["type"] == "page" && Regex.IsMatch((string)target["url"], urlPattern))
                    {
                        if (_socket != null) _socket.Dispose();
                        _socket = new ClientWebSocket();
                        _socket.ConnectAsync(new Uri((string)target["webSocketDebuggerUrl"]), CancellationToken.None).Wait();
                        return;
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(urlPattern);
        }

        public void Navigate(string url)
        {
            Evaluate("location.href = " + _json.Serialize(url));
            WaitFor("location.href == " + _json.Serialize(url));
        }

        /// <summary>Signs the sample pupil in (empty password) as SiteClient.LogOnToHome does, up to the home page.</summary>
        public void LogOnToHome()
        {
            Navigate(SiteClient.Site + "Default.aspx?__EVENTTARGET=");
            Evaluate("document.getElementsByName('" + SiteClient.Form + "tbUserName')[0].value = '" + SiteClient.Pupil + "'; __doPostBack('" + SiteClient.Form + "btnLogin', '')");
            WaitFor("!/Default\\.aspx$/.test(location.pathname)");
            for (int step = 0; step < 5; step++)
            {
                string path = (string)Evaluate("location.pathname");
                if (path.EndsWith("/OnlineRegistration.aspx", StringComparison.Ordinal))
                {
                    Evaluate("__doPostBack('" + SiteClient.Form + "btnRegisterLater', '')");
                }
                else if (path.EndsWith("/LanguageChoice.aspx", StringComparison.Ordinal))
                {
                    Evaluate("location.href = $get('ctl00_c_ctl00_btnValidate').href");
                }
                else if (path.EndsWith("/Learning/Default.aspx", StringComparison.Ordinal))
                {
                    break;
                }
                WaitFor("location.pathname != '" + path + "'");
            }
        }

        private string Receive()
        {
            ArraySegment<byte> buffer = new ArraySegment<byte>(new byte[1 << 16]);
            using (MemoryStream message = new MemoryStream())
            {
                WebSocketReceiveResult result;
                do
                {
                    result = _socket.ReceiveAsync(buffer, CancellationToken.None).Result;
                    message.Write(buffer.Array, 0, result.Count);
                }
                while (!result.EndOfMessage);
                return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        public void Dispose()
        {
            _socket.Dispose();
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
            try
            {
                Directory.Delete(_profile, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
