/*
 * Exercises the TellMeMore web controls without a web server. Prerender sets up the request
 * context and a Page with its two script managers, and reads back the client script that a script
 * control sends. The UnderTest subclasses expose the protected prerender and render steps, which
 * the controls otherwise run only inside a page's life cycle. Each test sets up what its control
 * needs. Dispose clears HttpContext.Current, so no context carries over into the next test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Xunit;

namespace TellMeMore.Tests.WebControls
{
    /// <summary>
    /// What the controls need from a web server: a current request (HTML templates) and a page
    /// with a ScriptManager (script controls).
    /// </summary>
    public static class Prerender
    {
        public static void UseApplication()
        {
            // The serializer reads its settings from the web configuration when a request is
            // current, so it is set up before the request.
            HttpContext.Current = null;
            new JavaScriptSerializer();
            // The response writes to TextWriter.Null, so anything a control writes to it is
            // discarded; the request has an empty query string.
            HttpContext.Current = new HttpContext(new HttpRequest("page.aspx", "http://localhost/page.aspx", string.Empty),
                new HttpResponse(TextWriter.Null));
        }

        /// <summary>
        /// The Page constructor needs a hosted application's web configuration, so the page is
        /// made without it and given the two fields the script controls use.
        /// </summary>
        public static Page PageWithScriptManager()
        {
            UseApplication();
            // GetUninitializedObject runs no constructor and no field initializer, so every Page
            // field stays at its default except the two set below.
            Page page = (Page)FormatterServices.GetUninitializedObject(typeof(Page));
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // ClientScriptManager has only a non-public constructor taking the page, hence the
            // NonPublic binding flags passed to Activator.
            typeof(Page).GetField("scriptManager", hidden).SetValue(page,
                Activator.CreateInstance(typeof(ClientScriptManager), hidden, null, new object[] { page }, null));
            // Mono keeps the page's ScriptManager under a private key.
            object key = typeof(ScriptManager).GetField("ScriptManagerKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            page.Items[key] = new ScriptManager();
            return page;
        }

        /// <summary>
        /// Calls the non-public GetScript of each descriptor and joins the scripts in the order the
        /// control returns them, with no separator. The tests then look for JSON fragments in the
        /// result.
        /// </summary>
        public static string ClientScript(IScriptControl control)
        {
            MethodInfo getScript = typeof(ScriptDescriptor).GetMethod("GetScript", BindingFlags.Instance | BindingFlags.NonPublic);
            return string.Concat(control.GetScriptDescriptors().Select(d => (string)getScript.Invoke(d, null)));
        }
    }

    /// <summary>
    /// Draw follows a control's own render order: prerender first, because the grid fills
    /// CrosswordsItemIdArray and WordItemArray there, then the begin tag, the contents and the end
    /// tag.
    /// </summary>
    public class GridUnderTest : CrosswordsGrid
    {
        public string Draw()
        {
            OnPreRender(EventArgs.Empty);
            StringWriter html = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(html);
            RenderBeginTag(writer);
            RenderContents(writer);
            RenderEndTag(writer);
            return html.ToString();
        }
    }

    /// <summary>
    /// Exposes only the prerender step; the blank's markup is then produced through its HTML
    /// template.
    /// </summary>
    public class BlankUnderTest : FillInTheBlanksItem
    {
        public void Prepare()
        {
            OnPreRender(EventArgs.Empty);
        }
    }

    public class BlankPanelUnderTest : FillInTheBlanksPanel
    {
        public void Prepare()
        {
            OnPreRender(EventArgs.Empty);
        }
    }

    public class WordListUnderTest : MixedWordsList
    {
        public void Prepare()
        {
            OnPreRender(EventArgs.Empty);
        }
    }

    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so the reset in
    /// Dispose runs after every test.
    /// </summary>
    public class WebControlsTests : IDisposable
    {
        public void Dispose()
        {
            HttpContext.Current = null;
        }

        [Fact]
        public void CrosswordGridLaysCrossingWordsOnSharedCells()
        {
            // AutoID with ID "g" gives the cells client ids such as gi_0_0 and ge_0_0, made of a
            // prefix, the row and the column.
            GridUnderTest grid = new GridUnderTest { ID = "g", ClientIDMode = ClientIDMode.AutoID, Dimension = 3, Page = Prerender.PageWithScriptManager() };
            // An across word starting at row 0, column 0 with length 3 covers cells 0_0, 0_1 and
            // 0_2. The down word below covers 0_0, 1_0 and 2_0, so the two words share one cell
            // and fill 5 of the 9 cells.
            grid.Words.Add(new Word(0, 3, 0, 0, TextOrientation.LeftToRight, null) { WordNumber = 1 });
            grid.Words.Add(new Word(0, 3, 0, 1, TextOrientation.TopToBottom, null) { WordNumber = 2 });

            string html = grid.Draw();

            // Five letter cells (the first is shared by both words) and four blank squares.
            Assert.Equal(4, Regex.Matches(html, "IsEmptyCell=\"1\"").Count);
            Assert.Equal(5, Regex.Matches(html, "<input class=\"userAnswerItemInitial\"").Count);
            // The shared cell carries both words, each with its index in Words and its WordNumber.
            Assert.Contains("horizontalWordIndex=\"0\" horizontalWordNumber=\"1\" verticalWordIndex=\"1\" verticalWordNumber=\"2\"", html);
            // Each cell appears once, row by row.
            Assert.Equal("gi_0_0,gi_0_1,gi_0_2,gi_1_0,gi_2_0", grid.CrosswordsItemIdArray);
            // Each word lists all of its cells, and words are separated by ';', so the shared
            // ge_0_0 appears in both groups.
            Assert.Equal("ge_0_0,ge_0_1,ge_0_2;ge_0_0,ge_1_0,ge_2_0", grid.WordItemArray);
            // The same string reaches the client through the script descriptor.
            Assert.Contains("\"wordItemArray\":\"ge_0_0,ge_0_1,ge_0_2;ge_0_0,ge_1_0,ge_2_0\"", Prerender.ClientScript(grid));
        }

        [Fact]
        public void CrosswordGridGivesEachWordItsOwnCellsInAWideGrid()
        {
            // Row 1 columns 11-12 and row 11 columns 1-2 are distinct cells of a 13-column grid.
            GridUnderTest grid = new GridUnderTest { ID = "g", ClientIDMode = ClientIDMode.AutoID, Dimension = 13, Page = Prerender.PageWithScriptManager() };
            // The ids keep the row and the column apart with '_': ge_1_11 and ge_11_1 have the
            // same digits and must still be two distinct cells.
            grid.Words.Add(new Word(11, 2, 1, 0, TextOrientation.LeftToRight, null) { WordNumber = 1 });
            grid.Words.Add(new Word(1, 2, 11, 1, TextOrientation.LeftToRight, null) { WordNumber = 2 });

            grid.Draw();

            Assert.Equal("ge_1_11,ge_1_12;ge_11_1,ge_11_2", grid.WordItemArray);
        }

        [Theory]
        [InlineData(States.State_AUC_USERINSERTING_ANSWERSET, "buttonNormal", "initial", "questionAreaItemSourceInitial")]
        [InlineData(States.State_AUC_CHECK_WRONG, "userAnswerArea", "bad", "questionAreaItemDestInitial")]
        [InlineData(States.State_AUC_CHECK_CORRECT, "buttonDisable", "good", "questionAreaItemSourceDirty")]
        [InlineData(States.State_AUC_EXIT, "buttonDisable", "finished", "questionAreaItemDestDirty")]
        public void FillInTheBlanksRendersTheBlankOfItsState(States state, string areaCss, string textCss, string panelCss)
        {
            Page page = Prerender.PageWithScriptManager();
            // The panel and the blank share one page.
            BlankPanelUnderTest panel = new BlankPanelUnderTest { ID = "p", ClientIDMode = ClientIDMode.AutoID, Length = 5, State = (int)state, Page = page };
            // Length 5 comes out as width:65px in the expected markup.
            BlankUnderTest blank = new BlankUnderTest { ID = "b", ClientIDMode = ClientIDMode.AutoID, Text = "went", Length = 5, State = (int)state, Page = page };
            // Adding the blank to the panel makes its AutoID client id "p_b".
            panel.Controls.Add(blank);

            // The panel's CssClass, checked below, is read after its prerender.
            panel.Prepare();
            blank.Prepare();

            // What AjaxScriptControlBase.Render writes: the control through its HTML template.
            Assert.Equal("<div id=\"p_b\" class=\"" + areaCss + "\" style=\"width:65px;\"><span class=\"" + textCss + "\">went</span></div>",
                HtmlTemplateUtility.Render((object)blank));
            // Each state maps to its own panel class, as the four data rows show.
            Assert.Equal(panelCss, panel.CssClass);
        }

        // What a drag and drop panel reads back of its posted items: its own items, and no other type.
        [Fact]
        public void DragAndDropItemsReadBackFromTheirPartialSerializationButNoOtherType()
        {
            PatchworkItem item = new PatchworkItem { Text = "went", InitialIndex = 2, State = 1, InitialContainerClientId = "c", ExtenderId = "e", Index = 3, ImageLocation = "i.png" };
            // A round trip through the binary partial serialization keeps all seven properties
            // checked below.
            PatchworkItem back = (PatchworkItem)Serializer.PartialDeserialize(Serializer.PartialSerialize(item, SerializationFormatType.Binary), SerializationFormatType.Binary);
            Assert.Equal(("went", 2, 1, "c", "e", 3, "i.png"), (back.Text, back.InitialIndex, back.State, back.InitialContainerClientId, back.ExtenderId, back.Index, back.ImageLocation));

            // Serialize writes this hand-made storage as it is. It names a real drag and drop
            // type, but its value "Other" is not one of that type's members, so reading it back
            // fails with a SerializationException.
            PartialSerializationStorage otherValue = new PartialSerializationStorage { AssemblyName = typeof(DragAndDropItem).Assembly.FullName, TypeName = typeof(DragAndDropItem).FullName };
            otherValue.Values.Add("Other", new Hashtable());
            Assert.Throws<SerializationException>(() => Serializer.PartialDeserialize(Serializer.Serialize(otherValue, SerializationFormatType.Binary), SerializationFormatType.Binary));
            // Hashtable has no partial-serialization attribute, so reading it back fails with a
            // different exception.
            PartialSerializationStorage otherType = new PartialSerializationStorage { AssemblyName = typeof(Hashtable).Assembly.FullName, TypeName = typeof(Hashtable).FullName };
            Assert.Throws<NoPartialSerializableAttributeException>(() => Serializer.PartialDeserialize(Serializer.Serialize(otherType, SerializationFormatType.Binary), SerializationFormatType.Binary));
        }

        [Fact]
        public void MenuItemPassesATitleWithAnApostropheToItsClick()
        {
            Link link = new Link { Title = "L'été", ActivityId = new Selvivik.Types.SelvivikId("010000010001") };

            // In the expected call the apostrophe of the title becomes \' (the C# "\\'"), so the
            // JavaScript single-quoted string stays whole.
            Assert.Equal("$find('m').MenuItemClick('L\\'été','010000010001','link');",
                Menu.GetLinkMenuItem(link, "m", "link").ClientClickedJSFunction);
        }

        [Fact]
        public void LevelListSendsItsTitlesAndDescriptionsToTheClient()
        {
            LevelListControl list = new LevelListControl { ID = "l", ClientIDMode = ClientIDMode.AutoID, Page = Prerender.PageWithScriptManager() };
            list.AddLevelTitle("Beginner");
            list.AddLevelDescription("First steps");
            list.AddLevelTitle("Advanced");
            list.AddLevelDescription("Fluent");
            // The hidden field's client id reads the web configuration while a request is current.
            HttpContext.Current = null;

            // The titles and the descriptions each reach the client joined with "+&+", in the
            // order they were added.
            string script = Prerender.ClientScript(list);

            Assert.Contains("\"levelTitles\":\"Beginner+&+Advanced\"", script);
            Assert.Contains("\"levelDescriptions\":\"First steps+&+Fluent\"", script);
        }

        [Fact]
        public void WordListWithoutWordsPrerendersNoColumn()
        {
            WordListUnderTest list = new WordListUnderTest { ID = "w", ClientIDMode = ClientIDMode.AutoID, Page = Prerender.PageWithScriptManager() };

            list.Prepare();

            // With no words, prerender builds an empty WordsGroup and throws nothing.
            Assert.Empty(list.WordsGroup);
        }

        [Fact]
        public void NavigationBarRendersItsButtonsAndSendsThemToTheClient()
        {
            // Only a request is needed here: the bar is rendered through its HTML template, not by
            // a page.
            Prerender.UseApplication();
            GlobalNavigationBar bar = new GlobalNavigationBar { ID = "nav", ClientIDMode = ClientIDMode.AutoID, CssClass = "bar" };
            GlobalNavigationSecondLevelMenu menu = new GlobalNavigationSecondLevelMenu { ID = "m", ClientIDMode = ClientIDMode.AutoID, Index = "0", CssClass = "menu" };
            GlobalNavigationItem grammar = new GlobalNavigationItem { ID = "grammar", ClientIDMode = ClientIDMode.AutoID, Title = "Grammar", Href = "/g.aspx", HighlightCss = "on", State = GlobalNavigationElementState.Highlight };
            // Each child goes both into its typed list and into Controls. Controls gives the child
            // its client id under the bar, such as nav_grammar.
            menu.Items.Add(grammar);
            menu.Controls.Add(grammar);
            // This button has a second-level menu and no Href, so it renders without an href
            // attribute and sends HasSecondLevelMenu "True". The Selected help button below
            // renders SelectedCss "s" instead of NormalCss.
            GlobalNavigationButton learn = new GlobalNavigationButton(null) { ID = "learn", ClientIDMode = ClientIDMode.AutoID, Index = "0", Title = "Learn", NormalCss = "n", HighlightCss = "h", RolloverCss = "r", SecondLevelMenu = menu };
            GlobalNavigationButton help = new GlobalNavigationButton(null) { ID = "help", ClientIDMode = ClientIDMode.AutoID, Index = "1", Title = "Help", Href = "/help.aspx", NormalCss = "n", HighlightCss = "h", RolloverCss = "r", SelectedCss = "s", State = GlobalNavigationElementState.Selected };
            bar.SecondLevelMenus.Add(menu);
            bar.Controls.Add(menu);
            bar.Buttons.Add(learn);
            bar.Controls.Add(learn);
            bar.Buttons.Add(help);
            bar.Controls.Add(help);

            // The trailing nav_tip block is never added by the test; the bar renders it on its
            // own.
            Assert.Equal("<div id=\"nav\" class=\"bar\"><a id=\"nav_learn\"  class=\"n\" title=\"\"><span >Learn</span></a>"
                + "<a id=\"nav_help\"  href=\"/help.aspx\"  class=\"s\" title=\"\"><span >Help</span></a>"
                + "<div id=\"nav_m\" class=\"menu\"><a id=\"nav_grammar\" href=\"/g.aspx\"  class=\"on\" title=\"\">Grammar</a></div>"
                + "<div id=\"nav_tip\" class=\"\" style=\"display:none;\"><div class=\"\"></div><div></div></div></div>",
                HtmlTemplateUtility.Render((object)bar));
            // The JSON serializer reads the web configuration while a request is current.
            HttpContext.Current = null;
            // Each button is sent with its client id and CSS classes; the boolean goes out as the
            // string "True" or "False".
            Assert.Equal("[{\"ClientId\":\"nav_learn\",\"Index\":\"0\",\"HighlightCss\":\"h\",\"NormalCss\":\"n\",\"RolloverCss\":\"r\",\"HasSecondLevelMenu\":\"True\"},"
                + "{\"ClientId\":\"nav_help\",\"Index\":\"1\",\"HighlightCss\":\"h\",\"NormalCss\":\"n\",\"RolloverCss\":\"r\",\"HasSecondLevelMenu\":\"False\"}]",
                bar.FirstLevelButtons);
            // Only the items of the second-level menus are listed, with their highlight class.
            Assert.Equal("[{\"ClientId\":\"nav_grammar\",\"HighlightCss\":\"on\"}]", bar.SecondLevelItems);
        }
    }
}
