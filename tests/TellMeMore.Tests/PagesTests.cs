using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using TellMeMore.Tests.SampleLearning;
using Xunit;

namespace TellMeMore.Tests.Pages
{
    /// <summary>
    /// The sample site (<see cref="SampleSite"/>: tmm_test with the schema, the sample product and its pupil) laid
    /// out as tools/site/make-site.sh lays it out, in a temporary folder, with a request host in its domain.
    /// </summary>
    public sealed class PagesSite : SampleSite
    {
        private readonly RequestHost _host;
        private readonly Dictionary<string, string> _cookies = new Dictionary<string, string>();

        public PagesSite() : base(true)
        {
            _host = (RequestHost)Domain.CreateInstanceAndUnwrap(typeof(RequestHost).Assembly.FullName, typeof(RequestHost).FullName);
        }

        /// <summary>Sends one request straight to HttpRuntime, with the cookies the site has set so far.</summary>
        public Reply Send(string pathAndQuery, string form = null)
        {
            StringBuilder cookies = new StringBuilder();
            foreach (KeyValuePair<string, string> cookie in _cookies)
            {
                cookies.Append(cookie.Key).Append('=').Append(cookie.Value).Append("; ");
            }
            Reply reply = _host.Process(pathAndQuery, form, cookies.ToString());
            foreach (string header in reply.SetCookies)
            {
                string pair = header.Split(';')[0];
                int equal = pair.IndexOf('=');
                _cookies[pair.Substring(0, equal).Trim()] = pair.Substring(equal + 1);
            }
            return reply;
        }

        /// <summary>Posts a page back: its hidden fields (view state) and the given fields.</summary>
        public Reply PostBack(string path, Reply page, params string[] fields)
        {
            StringBuilder form = new StringBuilder();
            foreach (Match hidden in Regex.Matches(page.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form.Append(hidden.Groups[1].Value).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(hidden.Groups[2].Value))).Append('&');
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Append(HttpUtility.UrlEncode(fields[i])).Append('=').Append(HttpUtility.UrlEncode(fields[i + 1])).Append('&');
            }
            return Send(path, form.ToString());
        }
    }

    [Serializable]
    public sealed class Reply
    {
        public int Status;
        public string Location;
        public string ContentType;
        public List<string> SetCookies = new List<string>();
        public byte[] Content;

        public string Body
        {
            get { return Encoding.UTF8.GetString(Content); }
        }

        public override string ToString()
        {
            return Status + " " + Location + "\n" + Body;
        }
    }

    /// <summary>Made in the application's domain; hands each request to HttpRuntime.ProcessRequest.</summary>
    public sealed class RequestHost : MarshalByRefObject
    {
        public Reply Process(string pathAndQuery, string form, string cookies)
        {
            string[] parts = pathAndQuery.Split(new[] { '?' }, 2);
            Request request = new Request(parts[0].TrimStart('/'), parts.Length > 1 ? parts[1] : string.Empty, form, cookies);
            HttpRuntime.ProcessRequest(request);
            if (!request.Done.WaitOne(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException(pathAndQuery);
            }
            request.Reply.Content = request.Output.ToArray();
            return request.Reply;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private sealed class Request : SimpleWorkerRequest
        {
            public readonly Reply Reply = new Reply();
            public readonly MemoryStream Output = new MemoryStream();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            private readonly byte[] _form;
            private readonly string _cookies;

            public Request(string page, string query, string form, string cookies) : base(page, query, TextWriter.Null)
            {
                _form = form == null ? null : Encoding.UTF8.GetBytes(form);
                _cookies = cookies;
            }

            public override string GetHttpVerbName()
            {
                return _form == null ? "GET" : "POST";
            }

            public override string GetRemoteAddress()
            {
                return "127.0.0.1";
            }

            public override string GetKnownRequestHeader(int index)
            {
                switch (index)
                {
                    case HeaderCookie:
                        return _cookies;
                    case HeaderContentType:
                        return _form == null ? null : "application/x-www-form-urlencoded";
                    case HeaderContentLength:
                        return _form == null ? null : _form.Length.ToString();
                    case HeaderUserAgent:
                        return "Mozilla/5.0 (Windows NT 6.1) PagesTests";
                    default:
                        return base.GetKnownRequestHeader(index);
                }
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return _form;
            }

            public override int GetPreloadedEntityBodyLength()
            {
                return _form == null ? 0 : _form.Length;
            }

            public override int GetTotalEntityBodyLength()
            {
                return GetPreloadedEntityBodyLength();
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Reply.Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                Header(GetKnownResponseHeaderName(index), value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                Header(name, value);
            }

            private void Header(string name, string value)
            {
                if (string.Equals(name, "Location", StringComparison.OrdinalIgnoreCase))
                {
                    Reply.Location = value;
                }
                else if (string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase))
                {
                    Reply.SetCookies.Add(value);
                }
                else if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    Reply.ContentType = value;
                }
            }

            public override void SendResponseFromMemory(byte[] data, int length)
            {
                Output.Write(data, 0, length);
            }

            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                using (FileStream file = File.OpenRead(filename))
                {
                    file.Seek(offset, SeekOrigin.Begin);
                    byte[] data = new byte[length < 0 ? file.Length - offset : length];
                    int read = file.Read(data, 0, data.Length);
                    Output.Write(data, 0, read);
                }
            }

            public override void EndOfRequest()
            {
                Done.Set();
            }
        }
    }

    public class PagesTests : IClassFixture<PagesSite>
    {
        private readonly PagesSite _site;

        public PagesTests(PagesSite site)
        {
            _site = site;
        }

        [Fact]
        public void Probe()
        {
            StringBuilder all = new StringBuilder();
            foreach (string path in new[] { "/Default.aspx", "/WelcomeNeedActivation.aspx", "/Login.aspx", "/WelcomeNoActivation.aspx",
                "/TellMeMore/Learning/Default.aspx", "/TellMeMore/Library/Library.aspx", "/TellMeMore/Learning/Synthesis/Synthesis.aspx",
                "/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx", "/AccountCreation.aspx",
                "/MediumHandler.ashx?quality=1&mediumSubtype=Sound&extension=mp3&id=1" })
            {
                File.AppendAllText("/tmp/pages-probe.log", path + "\n");
                Reply r = _site.Send(path);
                all.Append("==== ").Append(path).Append(' ').Append(r.Status).Append(' ').Append(r.Location).Append(' ').Append(r.ContentType).Append('\n');
                string b = r.Body;
                all.Append(b.Length > 6000 ? b.Substring(0, 6000) : b).Append('\n');
                File.WriteAllText("/tmp/pages-probe.txt", all.ToString());
            }
            File.WriteAllText("/tmp/pages-probe.txt", all.ToString());
        }
    }
}
