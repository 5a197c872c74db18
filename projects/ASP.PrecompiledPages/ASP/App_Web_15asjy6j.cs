/*
 * Three user controls lay out a word association exercise: an activity frame, a sub-activity body
 * with answer buttons and drag-and-drop support, and a row that pairs a source word with two
 * panels. Each class records its app-relative virtual path when constructed. In
 * FrameworkInitialize it builds a fixed set of children, one builder method per child, and
 * registers them in order with AddParsedSubObject. It then installs a render delegate that writes
 * static HTML around those children and picks each child by its position in Controls, so the
 * registration order and the render indexes must stay in step. A factory class in a second
 * namespace has one static method per control that returns a new instance typed as object.
 */
namespace ASP {
    using System.Data.Sql;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.Web.WebControls;
    using System.Resources;
    using System.Data.SqlTypes;
    
    
    /// <summary>
    /// Activity frame with eight children. The builders store each child in a field this class does
    /// not declare, so it is inherited from the base class, which can then reach the children by
    /// name as well as by position.
    /// </summary>
    public class objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.WordAssociationActivityControl {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; the first
        /// constructor call switches it from false to true and later calls leave it true.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx() {
            // The two literals are joined at compile time into one path. The control's template
            // source directory, and so the resolution of "~/" URLs inside it, is derived from this
            // value.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationActivityCont" +
                "rol.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile. If the configured profile is of another
        /// type, reading this throws InvalidCastException; a null Context.Profile yields null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returns the current HttpApplication typed as global_asax, and throws
        /// InvalidCastException if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the tooltip child and assigns the field before configuring it, so the field and
        /// Controls[0] refer to the same object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tooltipOnButton = @__ctrl;
            // The page's stylesheet theme skin is applied first, so any property set after this
            // line overrides the skinned value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        /// <summary>
        /// Title label, rendered as the content of the h2 with class "activity".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the nested toolbar user control. Unlike the other builders, it calls
        /// InitializeAsUserControl rather than ApplyStyleSheetSkin, which ties the new instance to
        /// this page and lets it build its own child tree before it is added here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl1 = @__ctrl;
            // The toolbar is given a two-element collection made from the numeric enum values 1
            // and 2, in that order. Changing the array length, values or order changes the buttons
            // the toolbar receives.
            global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] __tmp1 = new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[2];
            __tmp1[0] = ((Selvivik.TellMeMore.Web.Learning.ToolbarButtonType)(1));
            __tmp1[1] = ((Selvivik.TellMeMore.Web.Learning.ToolbarButtonType)(2));
            @__ctrl1.Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(__tmp1);
            return @__ctrl;
        }
        
        /// <summary>
        /// Instructions label, rendered inside the inner h2 of the instructionArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblInstructions() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        /// <summary>
        /// Screen helper, rendered below the instructions heading, still inside instructionArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        /// <summary>
        /// Activity information, rendered after the instruction div closes but still inside the
        /// learningTop div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty panel. It is rendered alone inside the contentArea div, whose inline z-index is
        /// 24, so whatever code later adds to it appears in that area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }
        
        /// <summary>
        /// Sound player. It is rendered in its own SoundContainer div, which sits after the frame's
        /// outer div rather than inside it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControlSoundPlayerCtrl1() {
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.SoundPlayerCtrl1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SoundPlayerCtrl1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Each child is a control rather than literal text, so AddParsedSubObject appends it to
        /// Controls. This gives the positions the render method reads: 0 tooltip, 1 title, 2
        /// toolbar, 3 instructions, 4 screen helper, 5 activity information, 6 sub-activity panel,
        /// 7 sound player. Inserting or moving a child here shifts every later index.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx __ctrl) {
            Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton1 = this.__BuildControltooltipOnButton();
            // FrameworkInitialize passes this same instance as __ctrl, so the children go into
            // this control's own collection.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(tooltipOnButton1);
            System.Web.UI.WebControls.Label lblTitle1 = this.__BuildControllblTitle();
            __parser.AddParsedSubObject(lblTitle1);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx tmmToolbar1 = this.__BuildControltmmToolbar();
            __parser.AddParsedSubObject(tmmToolbar1);
            System.Web.UI.WebControls.Label lblInstructions1 = this.__BuildControllblInstructions();
            __parser.AddParsedSubObject(lblInstructions1);
            Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper1 = this.__BuildControlscreenHelper();
            __parser.AddParsedSubObject(screenHelper1);
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation1 = this.__BuildControlactivityInformation();
            __parser.AddParsedSubObject(activityInformation1);
            System.Web.UI.WebControls.Panel pnlSubActivity1 = this.__BuildControlpnlSubActivity();
            __parser.AddParsedSubObject(pnlSubActivity1);
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl SoundPlayerCtrl11 = this.__BuildControlSoundPlayerCtrl1();
            __parser.AddParsedSubObject(SoundPlayerCtrl11);
            // Once a render delegate is set, rendering this control calls __Render__control1
            // instead of rendering each child in turn. The children therefore appear only where
            // the delegate places them.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is the control whose children are drawn, here this instance. For
        /// example, the title (Controls[1]) ends up between the opening and closing tags of
        /// h2.activity, and the sound player (Controls[7]) inside #SoundContainer.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            // The outer div takes this control's ClientID, which carries any naming-container
            // prefixes. The user control writes no tag of its own, so this id appears once per
            // instance.
            __w.Write(this.ClientID);
            __w.Write("\" class=\"wordAssociation\">\r\n    ");
            // The tooltip is rendered first, directly inside the outer div and before the
            // learningTop section.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            " +
                    "");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</h2>\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            // Unlike the outer div, the id instructionArea is a fixed literal and does not come
            // from ClientID.
            __w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <" +
                    "h2>\r\n                ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n            </h2>\r\n            ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    <div class=\"contentArea\" style=\"z-index:24\">\r\n        ");
            parameterContainer.Controls[6].RenderControl(__w);
            // The outer wordAssociation div closes here. The SoundContainer id that follows is
            // also a fixed literal.
            __w.Write("\r\n    </div>\r\n</div>\r\n<div id=\"SoundContainer\">\r\n    ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Base initialization runs first, then the child tree is built, so the fields and Controls
        /// positions exist before later lifecycle stages such as Init and Load use them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Sub-activity body with four children: an items panel, a solution button, a correction button
    /// and a drag-and-drop extender.
    /// </summary>
    public class objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.WordAssociationSubActivityControl {
        
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationSubActivityC" +
                "ontrol.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The panel's first child is a whitespace literal. Any child appended later follows it, so
        /// the panel's own Controls[0] is that literal and not an item.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlWordAssociationItems() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlWordAssociationItems = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlWordAssociationItems";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Visible is set to false after the skin is applied, so the button starts hidden. An
        /// invisible control renders nothing, so Controls[1] writes no output until code sets
        /// Visible to true.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// This button stays Visible, so it is written to the page. The style attribute set through
        /// IAttributeAccessor hides it with visibility:hidden, which keeps its place in the layout,
        /// unlike the solution button, which is left out of the output entirely.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCorrection() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnCorrection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCorrection";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility:hidden");
            return @__ctrl;
        }
        
        /// <summary>
        /// Drag-and-drop extender. It is rendered last, after the control's outer div has closed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.DragAndDropExtender __BuildControltmmDragAndDropExtender() {
            Selvivik.Web.WebControls.DragAndDropExtender @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.DragAndDropExtender();
            this.tmmDragAndDropExtender = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmDragAndDropExtender";
            return @__ctrl;
        }
        
        /// <summary>
        /// Positions read by the render method: 0 items panel, 1 solution button, 2 correction
        /// button, 3 extender.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx __ctrl) {
            System.Web.UI.WebControls.Panel pnlWordAssociationItems1 = this.__BuildControlpnlWordAssociationItems();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(pnlWordAssociationItems1);
            Selvivik.Web.WebControls.SelvivikButton btnSolution1 = this.__BuildControlbtnSolution();
            __parser.AddParsedSubObject(btnSolution1);
            Selvivik.Web.WebControls.SelvivikButton btnCorrection1 = this.__BuildControlbtnCorrection();
            __parser.AddParsedSubObject(btnCorrection1);
            Selvivik.Web.WebControls.DragAndDropExtender tmmDragAndDropExtender1 = this.__BuildControltmmDragAndDropExtender();
            __parser.AddParsedSubObject(tmmDragAndDropExtender1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Places the items panel (0) just inside the outer div, both buttons (1 and 2) inside the
        /// buttonList div, and the extender (3) after the outer div closes. Unlike the other two
        /// render methods, it writes no text after its last child.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\">\r\n    ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    <div class=\"buttonList\">\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            // When btnSolution is still invisible, buttonList holds only the hidden correction
            // button and whitespace.
            __w.Write("\r\n    </div>\r\n</div> \r\n\r\n    ");
            parameterContainer.Controls[3].RenderControl(__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Row with three children: a source-word label and two word association panels, one for the
    /// source and one for the user's answer.
    /// </summary>
    public class objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx : Selvivik.TellMeMore.Web.Learning.WordAssociationRowControl {
        
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationRowControl.a" +
                "scx";
            if ((global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblSourceWord() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblSourceWord = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSourceWord";
            return @__ctrl;
        }
        
        /// <summary>
        /// CssClass is set after the skin is applied, so "questionLast" replaces any skinned class
        /// on the source panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel __BuildControltmmWordAssociationPanelSource() {
            Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel();
            this.tmmWordAssociationPanelSource = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmWordAssociationPanelSource";
            @__ctrl.CssClass = "questionLast";
            return @__ctrl;
        }
        
        /// <summary>
        /// The destination panel gets the class "userAnswer", which likewise overrides any skinned
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel __BuildControltmmWordAssociationPanelDestination() {
            Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel();
            this.tmmWordAssociationPanelDestination = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmWordAssociationPanelDestination";
            @__ctrl.CssClass = "userAnswer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Positions read by the render method: 0 source-word label, 1 source panel, 2 destination
        /// panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx __ctrl) {
            System.Web.UI.WebControls.Label lblSourceWord1 = this.__BuildControllblSourceWord();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(lblSourceWord1);
            Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel tmmWordAssociationPanelSource1 = this.__BuildControltmmWordAssociationPanelSource();
            __parser.AddParsedSubObject(tmmWordAssociationPanelSource1);
            Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanel tmmWordAssociationPanelDestination1 = this.__BuildControltmmWordAssociationPanelDestination();
            __parser.AddParsedSubObject(tmmWordAssociationPanelDestination1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// The label (0) sits in div.question, and the source panel (1) follows it inside
        /// questionArea. The destination panel (2) sits outside questionArea but inside the
        /// questionAndAnswer div, whose id is this row's ClientID.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\" class=\"questionAndAnswer\">\r\n    <div class=\"questionArea\">\r\n        <div" +
                    " class=\"question\">\r\n            ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Same order as the other controls: base initialization first, then the row's three
        /// children are built and the render delegate is installed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}

namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>Helper class that implements fast object 
    /// instantiation without using reflection</summary>
    internal class FastObjectFactory_app_web_15asjy6j {
        
        /// <summary>
        /// The constructor is private, so the class is never instantiated and is used only through
        /// its static methods.
        /// </summary>
        private FastObjectFactory_app_web_15asjy6j() {
        }
        
        /// <summary>
        /// Creates the activity frame with a direct constructor call and returns it as object, so a
        /// caller must cast it to the control type.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordassociation_wordassociationactivitycontrol_ascx();
        }
        
        /// <summary>
        /// Creates the sub-activity control in the same way; each call returns a new, separate
        /// instance.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordassociation_wordassociationsubactivitycontrol_ascx();
        }
        
        /// <summary>
        /// Creates the row control. Its constructor sets the virtual path, and its child tree is
        /// built only when FrameworkInitialize runs.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordassociation_wordassociationrowcontrol_ascx();
        }
    }
}
