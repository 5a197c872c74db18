using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;
using TellMeMore.Tests.Cache;
using Xunit;

namespace TellMeMore.Tests.Web
{
    /// <summary>
    /// A posted request: the form travels as the url-encoded entity body.
    /// </summary>
    internal sealed class PostedRequest : HttpWorkerRequest
    {
        private readonly byte[] _body;

        public PostedRequest(string form)
        {
            _body = Encoding.UTF8.GetBytes(form);
        }

        public static HttpContext Context(string form)
        {
            HttpContext context = new HttpContext(new PostedRequest(form));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session1",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return context;
        }

        public override string GetUriPath() { return "/callback.ashx"; }
        public override string GetQueryString() { return string.Empty; }
        public override string GetRawUrl() { return "/callback.ashx"; }
        public override string GetHttpVerbName() { return "POST"; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 40000; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return 80; }
        public override string GetServerName() { return "localhost"; }
        public override string GetAppPath() { return "/"; }
        public override string GetFilePath() { return "/callback.ashx"; }
        public override string GetAppPathTranslated() { return Path.GetTempPath(); }
        public override string GetFilePathTranslated() { return Path.Combine(Path.GetTempPath(), "callback.ashx"); }

        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentType) return "application/x-www-form-urlencoded";
            if (index == HeaderContentLength) return _body.Length.ToString();
            return null;
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override int GetPreloadedEntityBodyLength() { return _body.Length; }
        public override int GetTotalEntityBodyLength() { return _body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override void SendStatus(int statusCode, string statusDescription) { }
        public override void SendKnownResponseHeader(int index, string value) { }
        public override void SendUnknownResponseHeader(string name, string value) { }
        public override void SendResponseFromMemory(byte[] data, int length) { }
        public override void SendResponseFromFile(string filename, long offset, long length) { }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { }
    }

    /// <summary>
    /// A page's callback processor, named by the posted processor type and assembly.
    /// </summary>
    public class EchoProcessor : CallbackProcess
    {
        public override void InitializeCulture(HttpContext context)
        {
        }

        public override void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument)
        {
            if (eventArgument == "fail")
            {
                throw new InvalidOperationException("outer", new ArgumentException("bad answer"));
            }
            Response.Result = eventName + ":" + eventArgument + ":" + (environment != null);
        }
    }

    [HtmlTemplateResource("TellMeMore.Tests.Web.Card.htm", "TellMeMore.Tests")]
    public class Card
    {
        public string Css { get; set; }
        public string Title { get; set; }
        public List<string> Rows { get; set; }
    }

    public class ButtonUnderTest : SelvivikButton
    {
        /// <summary>
        /// The steps OnPreRender takes before the button renders, without the page's ScriptManager.
        /// </summary>
        public string Prepare()
        {
            ApplyStrategy();
            AppendStylingAttributes();
            StringWriter html = new StringWriter();
            RenderControl(new HtmlTextWriter(html));
            return html.ToString();
        }
    }

    public class WebTests
    {
        private static string Callback(string argument)
        {
            // The serializer reads its settings once, before a request context is in place.
            new System.Web.Script.Serialization.JavaScriptSerializer();
            HttpContext.Current = PostedRequest.Context(
                "__CALLBACKEVENTNAME=check&__PROCESSORTYPE=TellMeMore.Tests.Web.EchoProcessor&__PROCESSORASSEMBLY=TellMeMore.Tests" +
                "&__ENVIRONMENTPARAMETER=a%7Cb&__CALLBACKPARAM=" + argument);
            CallbackHandler handler = new CallbackHandler();
            handler.RaiseCallbackEvent(HttpContext.Current.Request.Form["__CALLBACKPARAM"]);
            string response = handler.GetCallbackResult();
            Console.Error.WriteLine(response);
            return response;
        }

        private static void CallbackSucceeds()
        {
            string response = Callback("42");
            CacheDomain.Result(response.StartsWith("s{") && response.Contains("\"Result\":\"check:42:True\"")
                && response.Contains("\"RequestEventName\":\"check\""));
        }

        private static void CallbackFails()
        {
            // The innermost exception's message reaches the client.
            string response = Callback("fail");
            CacheDomain.Result(response.StartsWith("e{") && response.Contains("\"ExceptionMessage\":\"bad answer\"")
                && response.Contains("\"Error\":true") && response.Contains("\"RequestEventName\":\"check\""));
        }

        [Fact]
        public void CallbackHandlerDispatchesToTheNamedProcessor()
        {
            Assert.True(CacheDomain.Run(CallbackSucceeds));
        }

        [Fact]
        public void CallbackHandlerAnswersAProcessorErrorWithItsInnermostMessage()
        {
            Assert.True(CacheDomain.Run(CallbackFails));
        }

        private static void SaveAndResumeHistoryPoint()
        {
            HistoryManager history = new HistoryManager("user1", "page1");
            ObjectStateCollection lesson = new ObjectStateCollection();
            lesson["step"] = 3;
            history.CurrentHistoryStateData["lesson"] = lesson;
            history.SaveHistoryPoint(4);

            // The next request resumes the latest saved point of the page; another page starts empty.
            HistoryManager next = new HistoryManager("user1", "page1");
            HistoryManager other = new HistoryManager("user1", "page2");
            CacheDomain.Result(history.CurrentHistoryPointIndex == 0
                && (int)next.CurrentHistoryStateData["lesson"]["step"] == 3
                && other.CurrentHistoryStateData.Count == 0);
        }

        [Fact]
        public void SavedHistoryPointIsResumedByTheNextRequest()
        {
            Assert.True(CacheDomain.Run(SaveAndResumeHistoryPoint));
        }

        [Fact]
        public void DataCacheCollectionRaisesItsEventsAndRejectsMissingKeys()
        {
            DataCacheCollection<string, ObjectStateCollection> cache = new DataCacheCollection<string, ObjectStateCollection>();
            List<string> events = new List<string>();
            cache.ItemSaved += (s, e) => events.Add("saved " + e.Key);
            cache.ItemRemoved += (s, e) => events.Add("removed " + e.Key);
            ObjectStateCollection value = new ObjectStateCollection();

            cache["a"] = value;
            cache["a"] = value;
            Assert.Same(value, cache["a"]);
            Assert.True(cache.Remove("a"));
            Assert.Throws<ArgumentException>(() => cache["a"]);
            Assert.Equal(new[] { "saved a", "saved a", "removed a" }, events);
        }

        private static void UseApplication()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("page.aspx", "http://localhost/page.aspx", string.Empty),
                new HttpResponse(TextWriter.Null));
        }

        [Fact]
        public void HtmlTemplateFillsParametersAndAlternatesItemTemplates()
        {
            UseApplication();
            Card card = new Card { Css = "card", Title = "Verbs", Rows = new List<string> { "a", "b", "c" } };

            Assert.Equal("<div class=\"card\">Verbs<p class=\"odd\">a</p><p class=\"even\">b</p><p class=\"odd\">c</p></div>",
                HtmlTemplateUtility.Render(card));
        }

        [Theory]
        [InlineData(false, "javascript:$find('menu').open();", "selvivikButtonDefaultStyle_Normal", "onmouseover=\"javascript:this.className='selvivikButtonDefaultStyle_Rollover';\" ")]
        [InlineData(true, "javascript:", "selvivikButtonDefaultStyle_Disabled", " disabled")]
        public void SelvivikButtonRendersItsTemplateWithTheAutoStyle(bool disabled, string href, string css, string attributes)
        {
            UseApplication();
            ButtonUnderTest button = new ButtonUnderTest { ID = "ok", Text = "OK", StyleMode = SelvivikButtonStyle.AutoStyle };
            button.ClientTriggerId = "menu";
            button.ClientTriggerFunction = "open()";
            button.Disabled = disabled;

            string html = button.Prepare();

            Assert.StartsWith("<a id=\"ok\" href=\"" + href + "\" class=\"" + css + "\" style=\"\" ", html);
            Assert.Contains(attributes, html);
            Assert.EndsWith("><span>OK</span></a>", html);
        }

        [Fact]
        public void PopupMenuRendersItsHolderAndRaisesTheClickedItem()
        {
            PopupMenu menu = new PopupMenu { ID = "menu", CssClass = "popup", Display = true };
            PopupMenuItem word = new PopupMenuItem { Text = "word" };
            menu.Items.Add(new PopupMenuItem { Text = "translate" });
            menu.Items[0].Items.Add(new PopupMenuItem { Text = "sentence" });
            menu.Items[0].Items.Add(word);
            PopupMenuItem clicked = null;
            menu.ItemClicked += (s, e) => clicked = e.ClickedItem;

            menu.RaisePostBackEvent("menu|0|1");
            StringWriter html = new StringWriter();
            menu.RenderControl(new HtmlTextWriter(html));

            Assert.Same(word, clicked);
            Assert.Null(menu.FindItem("menu|0|2"));
            Assert.StartsWith("<div id=\"menu\" class=\"popup\" style=\"display:block;\"></div><a id=\"menu|PdfLinkProxy\"", html.ToString());
        }

        [Theory]
        [InlineData(ClientPropertyOwnerType.HtmlElement, "style.color", false, "cid:'title',cpr:'style.color',type:1,readOnly:false,spr:'Text',sv:'Hello+you',unid:'lbl'")]
        [InlineData(ClientPropertyOwnerType.JavaScriptObject, "set_text(v)", true, "cid:'title',cpr:'set_text',type:0,readOnly:true,spr:'Text',sv:'',unid:'lbl'")]
        public void ClientPropertyMapDescribesTheMappedServerProperty(ClientPropertyOwnerType owner, string clientProperty, bool readOnly, string expected)
        {
            ClientPropertyMap map = new ClientPropertyMap { ID = "map" };
            SelvivikLabel label = new SelvivikLabel { ID = "lbl", Text = "Hello you" };

            map.MapClientProperty("title", clientProperty, label, "Text", owner, readOnly);

            Assert.Equal("[{" + expected + "}]", map.Settings);
        }

        [Theory]
        [InlineData(ClientPropertyOwnerType.HtmlElement, "value[0]", "Text")]
        [InlineData(ClientPropertyOwnerType.JavaScriptObject, "a.b()", "Text")]
        [InlineData(ClientPropertyOwnerType.HtmlElement, "value", "UniqueID")]
        public void ClientPropertyMapRejectsUnmappableProperties(ClientPropertyOwnerType owner, string clientProperty, string serverProperty)
        {
            ClientPropertyMap map = new ClientPropertyMap { ID = "map" };

            Assert.Throws<PresentationException>(() =>
                map.MapClientProperty("title", clientProperty, new SelvivikLabel { ID = "lbl" }, serverProperty, owner, false));
            Assert.Equal(string.Empty, map.Settings);
        }
    }
}
