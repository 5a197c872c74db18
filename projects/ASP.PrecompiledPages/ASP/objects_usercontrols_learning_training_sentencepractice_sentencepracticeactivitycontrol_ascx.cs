/*
 * Builds a sentence-practice screen from a fixed set of nine child controls and then writes them
 * into a hard-coded HTML layout itself. FrameworkInitialize calls __BuildControlTree, which calls
 * one builder per child. Each builder creates its control, stores it in the matching inherited
 * field, applies the page skin and sets the ID. The content-panel builder nests the sample
 * question, sample solution, grammar links and the empty sub-exercise panel between literal HTML
 * fragments. __BuildControlTree then installs __Render__control1, which renders children by
 * numeric index, so the order children are added and the indices read must stay in step.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Web.Profile;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Controls;

    /// <summary>
    /// Sentence-practice screen: title, toolbar, instructions, sample question and answer, grammar
    /// links, sub-exercise panel and sound player. They are laid out by __Render__control1 by
    /// position in Controls.
    /// </summary>
    public class objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.SentencePracticeActivityControl {

        /// <summary>
        /// Static, so one flag serves every instance in the application domain; the first
        /// constructor call sets it and later calls find it already true.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx() {
            // Every new instance gets the app-relative path of its .ascx; the two string pieces
            // are joined into one path at compile time.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/SentencePractice/SentencePracticeActi" +
                "vityControl.ascx";
            // Only the first construction passes this test; nothing else in this class reads the
            // flag.
            if ((objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx.__initialized == false)) {
                objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx.__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Throws InvalidCastException when the request profile is not a DefaultProfile;
                // needs a current Context.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Same pattern as Profile: the cast throws InvalidCastException unless the running
        /// application object is ASP.global_asax, and it needs a current Context.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Each builder in this class follows one order: create, store in the field, apply the
        /// skin, then set ID and any other properties, so explicit values assigned after the skin
        /// override the theme.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            // The field is assigned before configuration, so inherited code that reads
            // tooltipOnButton after FrameworkInitialize sees this exact instance.
            this.tooltipOnButton = @__ctrl;
            // Skin values from the page theme are applied here, ahead of the ID assignment below.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }

        /// <summary>
        /// The title label becomes child 1 and renders inside the h2 with class activity.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }

        /// <summary>
        /// The builder returns the toolbar's own user-control type rather than a base type, so its
        /// Buttons property can be set directly.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            // The toolbar is a user control, so it is tied to the page with
            // InitializeAsUserControl instead of receiving a skin. This happens before ID and
            // Buttons are set.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // The toolbar gets only the validation and help button types, passed in this order.
            @__ctrl.Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Validation,
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help});
            // The toolbar becomes child 2 and renders inside learningTop, after the title heading.
            return @__ctrl;
        }

        /// <summary>
        /// The instructions label becomes child 3 and renders inside the h2 within instructionArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblInstructions() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }

        /// <summary>
        /// The screen helper becomes child 4 and renders inside instructionArea, after the
        /// instructions heading.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }

        /// <summary>
        /// Activity information becomes child 5 and renders after instructionArea closes but still
        /// inside learningTop.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }

        /// <summary>
        /// This label is a child of pnlContent, not of this control, so it has no index of its own
        /// in this control's Controls; it renders as part of child 6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblSampleQuestion() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblSampleQuestion = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSampleQuestion";
            return @__ctrl;
        }

        /// <summary>
        /// The sample solution is likewise nested in pnlContent and sits in the answerArea
        /// paragraph.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblSampleSolution() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblSampleSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSampleSolution";
            return @__ctrl;
        }

        /// <summary>
        /// The primary grammar links are nested in pnlContent, inside the primarygrammar div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks __BuildControlprimaryGrammarLinks() {
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks();
            this.primaryGrammarLinks = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "primaryGrammarLinks";
            return @__ctrl;
        }

        /// <summary>
        /// Built with no content, the panel gets only a skin and an ID here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }

        /// <summary>
        /// pnlContent gets no render delegate, so its own children render in the order they are
        /// added below, with literal markup and controls interleaved.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlContent";
            // Children are added through IParserAccessor, the same route the top-level tree uses.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The literals open tags that later literals close. questionArea and questionInner
            // close after the sample question. answerArea and sampleArea close after the sample
            // solution. contentArea closes after pnlSubActivity. Moving or removing a control
            // between them must keep these pairs balanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div class=\"contentArea\">\r\n        <div class=\"sampleArea\">\r\n    " +
                        "        <div class=\"questionArea\">\r\n                <div class=\"questionInner\">" +
                        "\r\n                    <p>\r\n                        "));
            // The sample question label goes between the opening paragraph literal and the literal
            // that closes questionInner and questionArea.
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.__BuildControllblSampleQuestion();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </p>\r\n                </div>\r\n                </div>\r\n    " +
                        "        <div class=\"answerArea\">\r\n                <p>\r\n                    "));
            // The sample solution sits between the answerArea opening and the literal that closes
            // answerArea and sampleArea.
            System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.__BuildControllblSampleSolution();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </p>\r\n            </div>\r\n        </div>\r\n        <div cla" +
                        "ss=\"primarygrammar\">\r\n            "));
            // The grammar links go inside the primarygrammar div opened by the previous literal.
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl3;
            @__ctrl3 = this.__BuildControlprimaryGrammarLinks();
            @__parser.AddParsedSubObject(@__ctrl3);
            // This literal closes primarygrammar only; contentArea stays open for pnlSubActivity.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n        "));
            System.Web.UI.WebControls.Panel @__ctrl4;
            // pnlSubActivity is added with no children. It sits inside contentArea, after the
            // primary grammar links.
            @__ctrl4 = this.__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes contentArea, the last tag opened inside the panel, so the panel's markup is
            // balanced on its own.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n    "));
            // The filled panel is returned to __BuildControlTree, which adds it as child 6.
            return @__ctrl;
        }

        /// <summary>
        /// The sound player becomes child 7 and renders inside the SoundContainer div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControlSoundPlayerCtrl1() {
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.SoundPlayerCtrl1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SoundPlayerCtrl1";
            return @__ctrl;
        }

        /// <summary>
        /// The popup menu becomes child 8, the last child, and renders after the outer wrapper has
        /// closed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.PopupMenu __BuildControlsecondaryGrammarLink() {
            global::Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.secondaryGrammarLink = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "secondaryGrammarLink";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1;
            // The tooltip is built first and so takes index 0.
            @__ctrl1 = this.__BuildControltooltipOnButton();
            // The order of these AddParsedSubObject calls fixes the Controls indices that
            // __Render__control1 reads: 0 tooltip, 1 title, 2 toolbar, 3 instructions, 4 screen
            // helper, 5 activity information, 6 content panel, 7 sound player, 8 secondary grammar
            // popup. Any insertion or reordering here shifts every later index.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3;
            @__ctrl3 = this.__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Label @__ctrl4;
            @__ctrl4 = this.__BuildControllblInstructions();
            @__parser.AddParsedSubObject(@__ctrl4);
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5;
            @__ctrl5 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6;
            @__ctrl6 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.WebControls.Panel @__ctrl7;
            @__ctrl7 = this.__BuildControlpnlContent();
            // pnlContent is added as one child at index 6; the four controls nested in it do not
            // count toward this control's indices.
            @__parser.AddParsedSubObject(@__ctrl7);
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl8;
            @__ctrl8 = this.__BuildControlSoundPlayerCtrl1();
            @__parser.AddParsedSubObject(@__ctrl8);
            Selvivik.Web.WebControls.PopupMenu @__ctrl9;
            @__ctrl9 = this.__BuildControlsecondaryGrammarLink();
            // Adding the popup last keeps it at index 8, the index __Render__control1 reads it
            // from.
            @__parser.AddParsedSubObject(@__ctrl9);
            // Once this delegate is set, output comes from __Render__control1 rather than from the
            // children in list order.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// parameterContainer is the control the delegate was set on, this instance, so Controls[0]
        /// through Controls[8] are the nine children added in __BuildControlTree. Controls appended
        /// later with Add land after index 8 and this method does not render them. Fewer than nine
        /// children would make an index read throw ArgumentOutOfRangeException.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    \r\n<div id=\"");
            // ClientID gives the outer wrapper a per-instance id.
            __w.Write(this.ClientID);
            // The wrapper carries class grammarPractice, and every later write sits inside it
            // until the popup.
            __w.Write(@""" class=""grammarPractice"">
    ");
            // The tooltip renders first, directly inside the wrapper and ahead of learningTop.
            parameterContainer.Controls[0].RenderControl(__w);
            // learningTop opens here and stays open until after the activity information.
            __w.Write("\r\n    <div class=\"learningTop\">\r\n    <h2 class=\"activity\">\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n    </h2>\r\n        ");
            // The toolbar renders between the title heading and the instruction block.
            parameterContainer.Controls[2].RenderControl(__w);
            // instructionArea is a literal id, the same for every instance, unlike the outer div.
            __w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n    " +
                    "            ");
            // The instructions label goes into the h2 opened by the previous write.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n            </h2>\r\n            ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n            ");
            // Activity information closes out learningTop's content.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n");
            // The content panel renders its own nested markup in full, directly inside the wrapper
            // after learningTop.
            parameterContainer.Controls[6].RenderControl(__w);
            // SoundContainer is also a literal id that does not depend on ClientID.
            __w.Write("\r\n    <div id=\"SoundContainer\">\r\n        ");
            // The sound player renders inside SoundContainer, which the next write closes.
            parameterContainer.Controls[7].RenderControl(__w);
            // The outer grammarPractice div closes here, before the popup menu is written.
            __w.Write("\r\n    </div>\r\n </div>\r\n");
            // The secondary grammar popup is rendered after the wrapper closes, so it sits outside
            // the grammarPractice element.
            parameterContainer.Controls[8].RenderControl(__w);
        }

        /// <summary>
        /// The override attaches the child tree and render delegate during framework
        /// initialization, before any later phase of the control's life.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first; the child tree and render delegate are attached
            // after it.
            base.FrameworkInitialize();
            // Passing this makes the current instance both the owner of the builder methods and
            // the control that receives the children.
            this.__BuildControlTree(this);
        }
    }
}
