/*
 * Two ASP.NET user controls for a dictation exercise are defined here: an outer activity control
 * and a sub-activity control that holds one question's input area and buttons. Each class builds a
 * fixed set of child controls during framework initialization. Each child is stored in a field,
 * given its ID and appended to the control's children. A render delegate then writes literal HTML
 * and renders those children by their position in the Controls collection. The render code's
 * indexes therefore depend on the order in which the tree builder adds the children.
 */
namespace ASP {
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Web.UI;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.Learning;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Outer dictation activity control: a tooltip, title, toolbar, instructions, helper and
    /// information widgets, grammar links, a panel for sub-activities and a sound player, laid out
    /// by the render method below.
    /// </summary>
    public class objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DictationActivityControl {
        
        /// <summary>
        /// Static, so it is shared by every instance of this control type; the constructor sets it
        /// on the first construction only.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx() {
            // Relative paths used inside this control resolve against the folder of this virtual
            // path, not against the hosting page's folder.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dictation/DictationActivityControl.ascx" +
                "";
            // Once true, later constructions skip the assignment; nothing else in this class reads
            // the flag.
            if ((global::ASP.objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so a request whose profile is of another
        /// type throws InvalidCastException here.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to the site's global_asax type; the cast fails if the
        /// request is served by a different application class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each single-control builder follows the same steps: create the control, store it in the
        /// field declared on the base class, apply the page's default skin for its type, then set
        /// the ID the render code and client script rely on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl @__BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tooltipOnButton = @__ctrl;
            // The skin is applied before any property is set, so values assigned afterwards in a
            // builder override what the theme supplies.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel @__BuildControllblTitle() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// The toolbar is itself a user control, so it is set up differently from the plain web
        /// controls around it and is given its button list in code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__BuildControltmmHeaderToolBar() {
            ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmHeaderToolBar = @__ctrl;
            // A user control created in code needs InitializeAsUserControl with the hosting page
            // so that its own child tree is built; ApplyStyleSheetSkin alone would not do this.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmHeaderToolBar";
            ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl1 = @__ctrl;
            // The toolbar shows exactly two buttons, free play then next, in the array's order.
            @__ctrl1.Buttons = new SelvivikButtonCollection(new ToolbarButtonType[] {
                        ToolbarButtonType.FreePlayBtn,
                        ToolbarButtonType.NextBtn});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblInstructions() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__BuildControlprimaryGrammarLinks() {
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks();
            this.primaryGrammarLinks = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "primaryGrammarLinks";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__BuildControltmmSoundPlayer() {
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the nine children in a fixed order (tooltip 0, title 1, toolbar 2, instructions 3,
        /// screen helper 4, activity information 5, grammar links 6, sub-activity panel 7, sound
        /// player 8); the render method uses these indexes, so inserting or reordering a child here
        /// shifts every later index there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx @__ctrl) {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1;
            @__ctrl1 = this.@__BuildControltooltipOnButton();
            // AddParsedSubObject appends each built control to this control's children, in the
            // same way that markup children are added.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl2;
            @__ctrl2 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3;
            @__ctrl3 = this.@__BuildControltmmHeaderToolBar();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.Label @__ctrl4;
            @__ctrl4 = this.@__BuildControllblInstructions();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5;
            @__ctrl5 = this.@__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6;
            @__ctrl6 = this.@__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl7;
            @__ctrl7 = this.@__BuildControlprimaryGrammarLinks();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.Panel @__ctrl8;
            @__ctrl8 = this.@__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl9;
            @__ctrl9 = this.@__BuildControltmmSoundPlayer();
            @__parser.AddParsedSubObject(@__ctrl9);
            // With a render delegate set, the children are not rendered one after another by
            // default but only where the delegate places them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is this control itself; the literal markup around each indexed child
        /// places it inside the page's div structure.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            @__w.Write("<div class=\"dictation\" id=\"");
            // ClientID gives the outer div a page-unique id, so client script can locate this
            // instance even when it sits inside naming containers.
            @__w.Write(this.ClientID);
            @__w.Write("\">\r\n    ");
            // Index 0, the tooltip, sits directly inside the outer div, before the learningTop
            // block.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</h2>\r\n\r\n        ");
            // Index 2, the toolbar, follows the title heading within learningTop.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n   " +
                "             ");
            // Index 3, the instructions label, goes inside the heading of the div with the literal
            // id instructionArea; that id, unlike the outer div's, does not come from ClientID.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("</h2>\r\n            ");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n    <div class=\"primarygrammar\">\r\n        ");
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n    <div class=\"contentArea\">\r\n        ");
            // Index 7 is pnlSubActivity inside contentArea; sub-activity content added to that
            // panel appears here.
            parameterContainer.Controls[7].RenderControl(@__w);
            // The dictation div is closed before this point, so the sound player at index 8 is
            // rendered in a separate SoundContainer div that follows it as a sibling.
            @__w.Write("\r\n    </div>\r\n\r\n</div>\r\n<div id=\"SoundContainer\">\r\n    ");
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("\r\n</div>\r\n\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
namespace ASP {
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Web.UI;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.Learning;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// One dictation question: an audio button and an answer input area, then solution and
    /// correction buttons and an on-screen keyboard; element ids and the CSS class come from
    /// base-class properties.
    /// </summary>
    public class objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DictationSubActivityControl {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx() {
            // Relative paths used inside this control resolve against this control's folder.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dictation/DictationSubActivityControl.asc" +
                "x";
            if ((global::ASP.objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each of the three buttons is built the same way; they differ only in their field and ID,
        /// and any behaviour comes from code outside this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnAudio() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnAudio = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnAudio";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnCorrection() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnCorrection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCorrection";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the on-screen keyboard; its display mode is set after the skin is applied, so the
        /// mode set here takes precedence over a themed value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SoftKeyboard @__BuildControltmmSoftKeyboard() {
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SoftKeyboard();
            this.tmmSoftKeyboard = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoftKeyboard";
            @__ctrl.DisplayMode = Selvivik.Web.WebControls.DisplayMode.InputWithReferences;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx @__ctrl) {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl1;
            @__ctrl1 = this.@__BuildControlbtnAudio();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl2;
            @__ctrl2 = this.@__BuildControlbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl3;
            @__ctrl3 = this.@__BuildControlbtnCorrection();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl4;
            @__ctrl4 = this.@__BuildControltmmSoftKeyboard();
            @__parser.AddParsedSubObject(@__ctrl4);
            // From here on, the delegate decides where each of the four children appears in the
            // output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the question area, an empty solution area and a button list. The answer div, text
        /// input and solution div get ids from base-class properties, so client script and server
        /// code can address them per instance.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            @__w.Write("<div id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"");
            // The wrapper's class comes from the base-class AreaCss property and is written as it
            // stands.
            @__w.Write(this.AreaCss);
            @__w.Write("\">\r\n    <div class=\"questionArea\">\r\n\r\n        ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n        <div id=\"");
            // The answer div is written empty with class divMode; its content is expected to be
            // filled in elsewhere through AnswerId.
            @__w.Write(this.AnswerId);
            @__w.Write("\" class=\"divMode\">\r\n        </div>\r\n        <input id=\"");
            // A plain HTML text input, not a server control, so its value reaches the server only
            // through the posted form field or through script.
            @__w.Write(this.InputId);
            @__w.Write("\" type=\"text\"></input>\r\n    </div>\r\n    <div id=\"");
            // Empty answerArea div; it is located through SolutionId.
            @__w.Write(this.SolutionId);
            @__w.Write("\" class=\"answerArea\"></div>\r\n    <div class=\"buttonList\">\r\n        ");
            // Indexes 1 and 2 (solution, correction) are rendered side by side inside buttonList.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n        ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n    ");
            // Index 3, the keyboard, is rendered last, inside the outer div but outside both the
            // question area and the button list.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n</div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
namespace __ASP {
    using ASP;

    /// <summary>
    /// Holds static creation methods, one per control class above; each returns a new instance
    /// typed as object, so the caller must cast it.
    /// </summary>
    internal class FastObjectFactory_app_web_45f5cpbn {
        /// <summary>
        /// The private constructor means the class is never instantiated; only its static methods
        /// are meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_45f5cpbn() {
        }
        /// <summary>
        /// Returns a new, uninitialized control instance; its child tree is built later, when
        /// framework initialization runs for that instance.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dictation_dictationactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dictation_dictationsubactivitycontrol_ascx();
        }
    }
}
