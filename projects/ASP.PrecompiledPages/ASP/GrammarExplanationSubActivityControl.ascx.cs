/*
 * Builds the whole child control tree of this user control in code when the framework initializes
 * it, then renders that tree through a custom delegate instead of the default child rendering.
 * FrameworkInitialize calls BuildControlTree, which first builds the tab area (buttons plus the
 * nested grammar and word filters), then two parallel grammar panel sets, then three popup menus,
 * storing each in a field inherited from the base class. The small helpers Skinned, Element, Radio
 * and Append create, configure and attach controls. RenderContent relies on the exact order in
 * which six top-level children are appended, so those build steps and that Append call must stay
 * in step with it.
 */
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.Web.WebControls;

namespace ASP
{
    /// <summary>
    /// 语法解释主界面
    /// </summary>
    public class objects_usercontrols_learning_training_grammarexplanation_grammarexplanationsubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.GrammarExplanationSubActivityControl
    {
        /// <summary>
        /// Each of the four grammar panels starts out with this empty loading div as its only
        /// content.
        /// </summary>
        private const string LoadingMarkup = "\r\n            <div class=\"loading\">\r\n            </div>\r\n        ";

        public objects_usercontrols_learning_training_grammarexplanation_grammarexplanationsubactivitycontrol_ascx()
        {
            // Gives the control its application-relative virtual path, which relative URLs in the
            // control are resolved against.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationSubActivityControl.ascx";
        }

        protected DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the request's profile is not a
                // DefaultProfile.
                return (DefaultProfile)Context.Profile;
            }
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // As with Profile, the cast throws if the running application instance is not
                // global_asax.
                return (global_asax)Context.ApplicationInstance;
            }
        }

        protected override void FrameworkInitialize()
        {
            // The base call runs first, and the tree is built here so that every child exists
            // before later lifecycle stages reach them.
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // BuildTabArea must run before the Append below because it assigns TabAreaId; the same
            // holds for BuildGrammarPanels and the two panel containers.
            BuildTabArea();
            BuildGrammarPanels();

            PopupMenuCategory = Skinned(new PopupMenu(), "PopupMenuCategory");
            PopupMenuCategoryT = Skinned(new PopupMenu(), "PopupMenuCategoryT");
            PopupMenuLevel = Skinned(new PopupMenu(), "PopupMenuLevel");

            // This order fixes the child indexes RenderContent uses: 0 TabAreaId, 1 InterGrammar,
            // 2 CourseGrammar, 3 to 5 the three popup menus.
            Append(this, TabAreaId, InterGrammar, CourseGrammar, PopupMenuCategory, PopupMenuCategoryT, PopupMenuLevel);
            // With this delegate set, the children render only through RenderContent, which adds
            // the surrounding contentArea div.
            SetRenderMethodDelegate(RenderContent);
        }

        private void BuildTabArea()
        {
            GrammarGroupId = Skinned(new SelvivikButton(), "GrammarGroupId");
            WordsGroupId = Skinned(new SelvivikButton(), "WordsGroupId");
            PhoneticGroupId = Skinned(new SelvivikButton(), "PhoneticGroupId");
            // FilterAreaId is assigned inside BuildFilterArea, so this call must come before the
            // Append that inserts it, or that field would still be null there.
            BuildFilterArea();

            TabAreaId = Element("div", "TabAreaId", null);
            Append(TabAreaId,
                "\r\n        <ul class=\"option\">\r\n            <li>\r\n                ",
                GrammarGroupId,
                "\r\n            </li>\r\n            <li>\r\n                ",
                WordsGroupId,
                "\r\n            </li>\r\n            <li>\r\n                ",
                PhoneticGroupId,
                "\r\n            </li>\r\n        </ul>\r\n        ",
                FilterAreaId,
                "\r\n    ");
        }

        private void BuildFilterArea()
        {
            // Both filters must be built before FilterAreaId appends GrammarGroupFilter and
            // WordsGroupFilter.
            BuildGrammarGroupFilter();
            BuildWordsGroupFilter();

            lblSelectResultText = Skinned(new SelvivikLabel(), "lblSelectResultText");
            lblSelectResultTitle = Skinned(new System.Web.UI.WebControls.Label(), "lblSelectResultTitle");
            // An empty span with class totalWords; nothing in this code fills it.
            pointNumber = Element("span", "pointNumber", "totalWords");

            FilterAreaId = Element("dl", "FilterAreaId", "research");
            Append(FilterAreaId,
                "\r\n            ",
                GrammarGroupFilter,
                "\r\n            ",
                WordsGroupFilter,
                "\r\n            <dd class=\"result\">\r\n                <span class=\"detail\">\r\n                    ",
                lblSelectResultText,
                "\r\n                    :\r\n                    ",
                lblSelectResultTitle,
                "</span> ",
                pointNumber,
                "\r\n            </dd>\r\n        ");
        }

        private void BuildGrammarGroupFilter()
        {
            lblDisplayText = Skinned(new SelvivikLabel(), "lblDisplayText");
            // Both grammar radios share the name grammargroup, so the browser lets only one be
            // selected; this first one starts checked.
            GrammarRadioBox1 = Radio("GrammarRadioBox1", "grammargroup", true);

            lblAllCategory = Skinned(new SelvivikLabel(), "lblAllCategory");
            SelectCategroyMenu = Element("span", "SelectCategroyMenu", "menuButton");
            Append(SelectCategroyMenu, lblAllCategory);
            // The span's only child is lblAllCategory, which the renderer reaches as Controls[0]
            // and wraps in a link.
            SelectCategroyMenu.SetRenderMethodDelegate(MenuLinkRenderer("_onCategroyClick"));
            SelectCategroy = Element("li", "SelectCategroy", "selectedClass");
            Append(SelectCategroy, SelectCategroyMenu);

            // Starts unchecked because GrammarRadioBox1 is already the checked member of the
            // group.
            GrammarRadioBox2 = Radio("GrammarRadioBox2", "grammargroup", false);

            lblAllLevel = Skinned(new SelvivikLabel(), "lblAllLevel");
            SelectLevelMenu = Element("span", "SelectLevelMenu", "menuButton");
            Append(SelectLevelMenu, lblAllLevel);
            SelectLevelMenu.SetRenderMethodDelegate(MenuLinkRenderer("_onLevelClick"));
            SelectLevel = Element("li", "SelectLevel", "selectedClass");
            Append(SelectLevel, SelectLevelMenu);

            GrammarGroupFilter = Element("dt", "GrammarGroupFilter", "researchItem");
            Append(GrammarGroupFilter,
                "\r\n                <li class=\"titleText\">\r\n                    ",
                lblDisplayText,
                "\r\n                    :</li><li class=\"input\">\r\n                        ",
                GrammarRadioBox1,
                "\r\n                    </li>\r\n                ",
                SelectCategroy,
                "\r\n                <li class=\"input\">\r\n                    ",
                GrammarRadioBox2,
                "</li>\r\n                ",
                SelectLevel,
                "\r\n            ");
        }

        private void BuildWordsGroupFilter()
        {
            lblTriText = Skinned(new SelvivikLabel(), "lblTriText");
            // The word radios form a separate group, wordgroup, with the first checked, so their
            // selection does not clear the grammar group's.
            WordRadioBox1 = Radio("WordRadioBox1", "wordgroup", true);
            lblVocabulary = Skinned(new SelvivikLabel(), "lblVocabulary");
            WordRadioBox2 = Radio("WordRadioBox2", "wordgroup", false);
            lblOrthography = Skinned(new SelvivikLabel(), "lblOrthography");

            WordsGroupFilter = Element("dt", "WordsGroupFilter", "researchItem");
            ((IAttributeAccessor)WordsGroupFilter).SetAttribute("style", "display: none");
            Append(WordsGroupFilter,
                "\r\n                <li class=\"titleText\">\r\n                    ",
                lblTriText,
                "\r\n                    :</li><li class=\"input\">\r\n                        ",
                WordRadioBox1,
                lblVocabulary,
                "\r\n                    </li>\r\n                <li class=\"input\">\r\n                    ",
                WordRadioBox2,
                lblOrthography,
                "\r\n                </li>\r\n            ");
        }

        private void BuildGrammarPanels()
        {
            GrammarListInfo = Element("div", "GrammarListInfo", "tense");
            Append(GrammarListInfo, LoadingMarkup);
            GrammarPartInfo = Element("div", "GrammarPartInfo", "explanation");
            Append(GrammarPartInfo, LoadingMarkup);
            // InterGrammar and CourseGrammar have the same layout; the T suffix marks the second
            // set's list and explanation divs.
            InterGrammar = Element("div", "InterGrammar", null);
            Append(InterGrammar, "\r\n        ", GrammarListInfo, "\r\n        ", GrammarPartInfo, "\r\n    ");

            GrammarListInfoT = Element("div", "GrammarListInfoT", "tense");
            Append(GrammarListInfoT, LoadingMarkup);
            GrammarPartInfoT = Element("div", "GrammarPartInfoT", "explanation");
            Append(GrammarPartInfoT, LoadingMarkup);
            CourseGrammar = Element("div", "CourseGrammar", null);
            Append(CourseGrammar, "\r\n        ", GrammarListInfoT, "\r\n        ", GrammarPartInfoT, "\r\n    ");
        }

        private T Skinned<T>(T control, string id) where T : Control
        {
            // The page theme's skin for this control type is applied before the ID is set; the
            // caller then receives the same instance.
            control.ApplyStyleSheetSkin(Page);
            control.ID = id;
            return control;
        }

        private static HtmlGenericControl Element(string tag, string id, string cssClass)
        {
            HtmlGenericControl element = new HtmlGenericControl(tag);
            // A null class leaves the attribute out, as for TabAreaId, InterGrammar and
            // CourseGrammar.
            if (cssClass != null)
            {
                ((IAttributeAccessor)element).SetAttribute("class", cssClass);
            }
            element.ID = id;
            return element;
        }

        private static HtmlInputRadioButton Radio(string id, string group, bool isChecked)
        {
            HtmlInputRadioButton radio = new HtmlInputRadioButton();
            ((IAttributeAccessor)radio).SetAttribute("type", "radio");
            radio.ID = id;
            // Name is the radio group name, so radios built with the same group string exclude one
            // another.
            radio.Name = group;
            // When isChecked is false, Checked is never touched and the radio keeps its default
            // unchecked state.
            if (isChecked)
            {
                radio.Checked = true;
            }
            return radio;
        }

        private static void Append(Control parent, params object[] parts)
        {
            // Children go in through IParserAccessor.AddParsedSubObject, the same route the markup
            // parser uses, in argument order.
            IParserAccessor parser = parent;
            foreach (object part in parts)
            {
                // Strings become LiteralControls and anything else is added as is; for example
                // Append(x, "a", btn) yields a literal "a" followed by btn.
                string text = part as string;
                parser.AddParsedSubObject(text != null ? new LiteralControl(text) : part);
            }
        }

        private RenderMethod MenuLinkRenderer(string clickHandler)
        {
            return delegate(HtmlTextWriter writer, Control container)
            {
                // The quotes inside the script are written as &#34; because the href attribute
                // value is itself in double quotes. A literal quote would end the attribute early.
                writer.Write("<a class=\"select\" href=\"javascript:$find(&#34;");
                // The user control's own ClientID is used, not the span's, so $find locates the
                // client component registered under this control's ID and calls the named handler
                // on it.
                writer.Write(ClientID);
                writer.Write("&#34;)." + clickHandler + "();\">\r\n                    ");
                // Expects the container's first child to be the label added in
                // BuildGrammarGroupFilter; any control inserted ahead of it would be rendered in
                // its place.
                container.Controls[0].RenderControl(writer);
                writer.Write("\r\n                </a>");
            };
        }

        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n<div id=\"");
            writer.Write(ClientID);
            writer.Write("\" class=\"contentArea\">\r\n    ");
            // The first three children go inside the wrapper div; for i = 0 and 1 a newline and
            // indent follow, and at i = 2 the div is closed.
            for (int i = 0; i < 3; i++)
            {
                container.Controls[i].RenderControl(writer);
                writer.Write(i < 2 ? "\r\n    " : "\r\n</div>\r\n");
            }
            // The three popup menus render after the wrapper div closes, outside the contentArea;
            // fewer than six children would make the indexer throw.
            for (int i = 3; i < 6; i++)
            {
                container.Controls[i].RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }
}
