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

        public PagesSite() : base(true)
        {
            _host = (RequestHost)Domain.CreateInstanceAndUnwrap(typeof(RequestHost).Assembly.FullName, typeof(RequestHost).FullName);
        }

        /// <summary>A visitor of his own (his own cookies: session, forms ticket).</summary>
        public Visitor NewVisitor()
        {
            return new Visitor(_host);
        }
    }

    public sealed class Visitor
    {
        private readonly RequestHost _host;
        private readonly Dictionary<string, string> _cookies = new Dictionary<string, string>();

        internal Visitor(RequestHost host)
        {
            _host = host;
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

        /// <summary>Posts a page back: its hidden fields (view state), of which the given fields take the place.</summary>
        public Reply PostBack(string path, Reply page, params string[] fields)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (Match hidden in Regex.Matches(page.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                values[hidden.Groups[1].Value] = HttpUtility.HtmlDecode(hidden.Groups[2].Value);
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                values[fields[i]] = fields[i + 1];
            }
            StringBuilder form = new StringBuilder();
            foreach (KeyValuePair<string, string> value in values)
            {
                form.Append(HttpUtility.UrlEncode(value.Key)).Append('=').Append(HttpUtility.UrlEncode(value.Value)).Append('&');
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

            private readonly string _page;

            public Request(string page, string query, string form, string cookies) : base(page, query, TextWriter.Null)
            {
                _page = page;
                _form = form == null ? null : Encoding.UTF8.GetBytes(form);
                _cookies = cookies;
            }

            // The whole path is the page (SimpleWorkerRequest would take what follows its first '/' as path info).
            public override string GetUriPath()
            {
                return "/" + _page;
            }

            public override string GetFilePath()
            {
                return "/" + _page;
            }

            public override string GetRawUrl()
            {
                string query = GetQueryString();
                return "/" + _page + (string.IsNullOrEmpty(query) ? string.Empty : "?" + query);
            }

            public override string GetPathInfo()
            {
                return string.Empty;
            }

            public override string GetFilePathTranslated()
            {
                return Path.Combine(HttpRuntime.AppDomainAppPath, _page);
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

        /// <summary>
        /// The entry pages (the log-on form of Default.aspx, the account list of Login.aspx) first check the
        /// licence: with no key stored and none activated, the visitor is sent to the page that asks for one.
        /// </summary>
        [Theory]
        [InlineData("/Default.aspx")]
        [InlineData("/Login.aspx")]
        public void EntryPagesStopAtTheLicenceGate(string page)
        {
            Reply reply = _site.NewVisitor().Send(page);
            Assert.Equal(302, reply.Status);
            Assert.Equal("/WelcomeNeedActivation.aspx", reply.Location);
        }

        /// <summary>
        /// The licence gate: the master page (script manager, header, footer) around the WelcomeNeedActivation
        /// control, which shows the course name of the default product and the four boxes of the key.
        /// </summary>
        [Fact]
        public void LicenceGateAsksForTheKeyOfTheSampleCourse()
        {
            Reply reply = _site.NewVisitor().Send("/WelcomeNeedActivation.aspx");
            Assert.Equal(200, reply.Status);
            Assert.Contains("PageRequestManager._initialize('ctl00$smMain'", reply.Body);
            Assert.Contains("<span id=\"ctl00_c_WelcomeNeedActivationUserControl1_lblCourseName\">Sample course</span>", reply.Body);
            Assert.Equal(4, Regex.Matches(reply.Body, "name=\"ctl00\\$c\\$WelcomeNeedActivationUserControl1\\$txtLicence[1-4]\"").Count);
        }

        /// <summary>
        /// A key typed into the gate is checked on the server (no licence server answers here): it is refused,
        /// the page stays, its validate button stays off and the page's script is told the key is not valid.
        /// </summary>
        [Fact]
        public void LicenceGateRefusesAKeyItCannotCheck()
        {
            const string prefix = "ctl00$c$WelcomeNeedActivationUserControl1$";
            Visitor visitor = _site.NewVisitor();
            Reply gate = visitor.Send("/WelcomeNeedActivation.aspx");
            Reply reply = visitor.PostBack("/WelcomeNeedActivation.aspx", gate, "__EVENTTARGET", prefix + "btnValidate",
                prefix + "txtLicence1", "ABCDE", prefix + "txtLicence2", "FGHIJ", prefix + "txtLicence3", "KLMNO", prefix + "txtLicence4", "PQRST");
            Assert.Equal(200, reply.Status);
            Assert.Matches("<input [^>]*value=\"PQRST\"", reply.Body);
            Assert.Contains("var isKeyValidated = false", reply.Body);
            Assert.Contains("id=\"ctl00_c_WelcomeNeedActivationUserControl1_btnValidate\" href=\"javascript:\" class=\"validerDisable\"", reply.Body);
            Assert.Equal("/WelcomeNeedActivation.aspx", visitor.Send("/Default.aspx").Location);
        }

        /// <summary>
        /// The pupil's pages (home and menu, library, synthesis, the page that hosts the activity controls) are
        /// closed to a visitor who has not logged on: forms authentication sends him to the log-on page.
        /// </summary>
        [Theory]
        [InlineData("/TellMeMore/Learning/Default.aspx")]
        [InlineData("/TellMeMore/Library/Library.aspx")]
        [InlineData("/TellMeMore/Learning/Synthesis/Synthesis.aspx")]
        [InlineData("/TellMeMore/Learning/ActivityPage.aspx")]
        public void PupilPagesSendAnAnonymousVisitorToTheLogOnPage(string page)
        {
            Reply reply = _site.NewVisitor().Send(page);
            Assert.Equal(302, reply.Status);
            Assert.Equal("/Default.aspx?ReturnUrl=" + HttpUtility.UrlEncode(page), reply.Location);
        }

        /// <summary>System management, language choice: one choice for each discipline of the solution.</summary>
        [Fact]
        public void LanguageChoiceOffersTheDisciplinesOfTheSolution()
        {
            Reply reply = _site.NewVisitor().Send("/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx");
            Assert.Equal(200, reply.Status);
            MatchCollection choices = Regex.Matches(reply.Body, "<input [^>]*type=\"radio\" name=\"ctl00\\$c\\$ctl00\\$language\"[^>]* value=\"(\\d+)\"");
            Assert.Single(choices);
            Assert.Equal("00001", choices[0].Groups[1].Value);
        }

        /// <summary>
        /// System management, account creation: the page makes a local pupil of the name typed in, signs him in
        /// (forms ticket) and, as the sample product asks for online registration, sends him there; the pupil's
        /// home page then lets him in and asks him first for the language he learns.
        /// </summary>
        [Fact]
        public void AccountCreationSignsTheNewPupilIn()
        {
            Visitor visitor = _site.NewVisitor();
            Reply page = visitor.Send("/AccountCreation.aspx");
            Reply created = visitor.PostBack("/AccountCreation.aspx", page, "__EVENTTARGET", "ctl00$c$ctl00$btnOk",
                "ctl00$c$ctl00$txtUserName", "visitor-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Assert.Equal(302, created.Status);
            Assert.Equal("/TellMeMore/SystemManagement/TMMEntry/OnlineRegistration.aspx", created.Location);
            Assert.Contains(created.SetCookies, cookie => cookie.StartsWith(".TMMAUTH=", StringComparison.Ordinal));
            Assert.Equal("/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx", visitor.Send("/TellMeMore/Learning/Default.aspx").Location);
        }

        /// <summary>
        /// CallbackHandler.ashx (mapped in web.config) takes the master page's heartbeat callback: it makes the
        /// processor named in the form, hands it the event and the environment (history point key | host id) and
        /// answers "s" and the processor's response in JSON. Without the environment the processor has no page data
        /// to save its state in and the handler answers "e" and an error response (its message, no stack trace); a processor it cannot find gets
        /// an empty answer.
        /// </summary>
        [Fact]
        public void CallbackHandlerDispatchesTheHeartbeatToItsProcessor()
        {
            Visitor visitor = _site.NewVisitor();
            Func<string, string, string> callback = (processor, environment) => visitor.Send("/CallbackHandler.ashx",
                "__CALLBACKEVENTNAME=heartbeat&__CALLBACKPARAM=&__PROCESSORASSEMBLY=Selvivik.TellMeMore.Web.Common&__PROCESSORTYPE="
                + processor + "&__ENVIRONMENTPARAMETER=" + HttpUtility.UrlEncode(environment)).Body;
            const string heartbeat = "Selvivik.TellMeMore.Web.Common.HeartbeatCallbackProcessor";
            Assert.Equal("s{\"Result\":null,\"Tags\":{},\"Error\":false,\"ExceptionMessage\":null,\"RequestEventName\":\"heartbeat\"}",
                callback(heartbeat, "page-key|ctl00_tmmHeartbeat"));
            string error = callback(heartbeat, string.Empty);
            Assert.StartsWith("e{\"Result\":\"\",", error);
            Assert.Contains("\"Error\":true,\"ExceptionMessage\":\"Object reference not set", error);
            Assert.EndsWith("\"RequestEventName\":\"heartbeat\"}", error);
            Assert.Equal(string.Empty, callback("Selvivik.TellMeMore.Web.Common.NoSuchProcessor", "page-key|ctl00_tmmHeartbeat"));
        }

        /// <summary>
        /// MediumHandler.ashx finds a medium by its id, subtype and quality in the media folder and sends the file
        /// with the type of its extension; an extension it does not serve is answered in plain text.
        /// </summary>
        [Fact]
        public void MediumHandlerServesTheSampleMedium()
        {
            Reply reply = _site.NewVisitor().Send("/MediumHandler.ashx?quality=1&mediumSubtype=0&extension=mp3&id=0100000100231100000001");
            Assert.Equal(200, reply.Status);
            Assert.Equal("audio/mpeg", reply.ContentType);
            Assert.Equal(File.ReadAllBytes(Path.Combine(_site.Folder, "sample", "Media", "D01", "C000001", "MEDIA", "R0023", "11", "Q01", "010000010023110000000001.mp3")), reply.Content);
            Assert.Equal("Unknown medium extension", _site.NewVisitor().Send("/MediumHandler.ashx?quality=1&mediumSubtype=0&extension=exe&id=0100000100231100000001").Body);
        }
    }
}
