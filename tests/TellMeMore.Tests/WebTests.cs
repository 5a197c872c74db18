/*
 * Tests the Selvivik.Web infrastructure: history points resumed across requests inside a cache
 * domain, the data cache's events, depositories nested under a parent, HTML templates filled from
 * an object, generated postback script, the popup menu's postback and the client property map.
 * Card is the template model: its attribute names an embedded .htm resource, and
 * HtmlTemplateUtility fills it from the properties Css, Title and Rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using TellMeMore.Tests.Cache;
using Xunit;

namespace TellMeMore.Tests.Web
{
    [HtmlTemplateResource("TellMeMore.Tests.Web.Card.htm", "TellMeMore.Tests")]
    public class Card
    {
        public string Css { get; set; }
        public string Title { get; set; }
        public List<string> Rows { get; set; }
    }

    public class WebTests
    {
        /// <summary>
        /// Runs through CacheDomain.Run; the check hands its boolean back through
        /// CacheDomain.Result, and the test asserts on it.
        /// </summary>
        private static void SaveAndResumeHistoryPoint()
        {
            HistoryManager history = new HistoryManager("user1", "page1");
            ObjectStateCollection lesson = new ObjectStateCollection();
            lesson["step"] = 3;
            history.CurrentHistoryStateData["lesson"] = lesson;
            // After saving point 4, the check expects CurrentHistoryPointIndex to be 0.
            history.SaveHistoryPoint(4);

            // The next request resumes the latest saved point of the page; another page starts empty.
            HistoryManager next = new HistoryManager("user1", "page1");
            // History is kept per user and page: page2 has no saved point.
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
            // Saving the same key twice raises ItemSaved both times.
            cache["a"] = value;
            Assert.Same(value, cache["a"]);
            Assert.True(cache.Remove("a"));
            // Reading a missing key throws instead of returning null.
            Assert.Throws<ArgumentException>(() => cache["a"]);
            Assert.Equal(new[] { "saved a", "saved a", "removed a" }, events);
        }

        [Fact]
        public void UnbufferedDepositoryPersistsEachSavedItemIntoItsParent()
        {
            DataDepository<string, HistoryPointStateCollection> parent = new DataDepository<string, HistoryPointStateCollection>();
            // The child depository is kept in its parent under the key "page".
            DataDepository<string, ObjectStateCollection> child = new DataDepository<string, ObjectStateCollection>(parent, "page", null);
            // With buffering off, each save reaches the parent at once: the parent then holds the
            // child's own DataCache, not a copy.
            child.EnableBuffering = false;
            ObjectStateCollection value = new ObjectStateCollection();

            child.DataCache["a"] = value;

            // The current key and value follow the last item saved.
            Assert.Equal("a", child.CurrentKey);
            Assert.Same(value, child.CurrentValue);
            Assert.Same(child.DataCache, parent.DataCache["page"]);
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
            // Row templates alternate starting with odd: a, b and c give odd, even, odd.
            Card card = new Card { Css = "card", Title = "Verbs", Rows = new List<string> { "a", "b", "c" } };

            Assert.Equal("<div class=\"card\">Verbs<p class=\"odd\">a</p><p class=\"even\">b</p><p class=\"odd\">c</p></div>",
                HtmlTemplateUtility.Render(card));
        }

        [Fact]
        public void HtmlTemplateWritesDollarSignsOfTheValuesAsTheyAre()
        {
            UseApplication();
            // Values holding "$0" and "$0.50", which look like substitution tokens, appear
            // unchanged in the output.
            Card card = new Card { Css = "card", Title = "Price $0.99", Rows = new List<string> { "$0.50", "b" } };

            Assert.Equal("<div class=\"card\">Price $0.99<p class=\"odd\">$0.50</p><p class=\"even\">b</p></div>",
                HtmlTemplateUtility.Render(card));
        }

        [Fact]
        public void SetTimeoutQuotesAPostBackScriptAsOneString()
        {
            string postBack = HtmlTemplateUtility.GetPostBackJSFunction("ctl00$Save", "next", false);

            // The postback call's own quotes are escaped as \', so the whole call is a single
            // string argument to setTimeout, followed by the 500 ms delay.
            Assert.Equal(@"javascript:setTimeout('__doPostBack(\'ctl00$Save\',\'next\');',500)",
                HtmlTemplateUtility.GetSetTimeoutJSFunction(postBack, 500, true));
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

            // The argument is the menu id followed by a path of item indexes: item 0, then its
            // child 1, which is "word".
            menu.RaisePostBackEvent("menu|0|1");
            StringWriter html = new StringWriter();
            menu.RenderControl(new HtmlTextWriter(html));

            Assert.Same(word, clicked);
            // Item 0 has only two children, so index 2 finds nothing.
            Assert.Null(menu.FindItem("menu|0|2"));
            // Display set to true gives display:block. The holder div renders empty, and a proxy
            // link follows it.
            Assert.StartsWith("<div id=\"menu\" class=\"popup\" style=\"display:block;\"></div><a id=\"menu|PdfLinkProxy\"", html.ToString());
        }

        [Theory]
        [InlineData(ClientPropertyOwnerType.HtmlElement, "style.color", false, "cid:'title',cpr:'style.color',type:1,readOnly:false,spr:'Text',sv:'Hello+you',unid:'lbl'")]
        [InlineData(ClientPropertyOwnerType.JavaScriptObject, "set_text(v)", true, "cid:'title',cpr:'set_text',type:0,readOnly:true,spr:'Text',sv:'',unid:'lbl'")]
        public void ClientPropertyMapDescribesTheMappedServerProperty(ClientPropertyOwnerType owner, string clientProperty, bool readOnly, string expected)
        {
            ClientPropertyMap map = new ClientPropertyMap { ID = "map" };
            SelvivikLabel label = new SelvivikLabel { ID = "lbl", Text = "Hello you" };

            // The read-only mapping leaves sv empty. The other mapping carries the label's text
            // with its space encoded as '+'. A JavaScript setter "set_text(v)" is recorded without
            // its argument list.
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

            // Each case is rejected with a PresentationException: an indexer on an element
            // property, a call chain on a JavaScript object, and UniqueID as the server property.
            Assert.Throws<PresentationException>(() =>
                map.MapClientProperty("title", clientProperty, new SelvivikLabel { ID = "lbl" }, serverProperty, owner, false));
            // A rejected mapping adds nothing: Settings stays empty rather than "[]".
            Assert.Equal(string.Empty, map.Settings);
        }
    }
}
