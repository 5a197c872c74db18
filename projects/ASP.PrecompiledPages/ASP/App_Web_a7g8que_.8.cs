/*
 * Two riddle user controls build their child controls and their HTML in code, and a small factory
 * constructs each of them. For each control, FrameworkInitialize calls __BuildControlTree, which
 * calls one builder per child in a fixed order and appends each result to the control's Controls
 * collection. It then registers __Render__control1, which writes the surrounding HTML and renders
 * the children by position. The order of the AddParsedSubObject calls and the Controls indexes in
 * the render method must therefore stay in step. Each builder also stores its new control in the
 * matching inherited member, so the child can be reached by name as well as by index.
 */
#pragma warning disable 1591

namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Configuration;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web.WebControls;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx 。
    ///</summary>
    public class objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx : RiddlesActivityControl {
        #region Web 表单设计器生成的代码
        /// <summary>
        /// Static, so it is shared by every instance of this type: it starts false and the
        /// constructor sets it true on the first construction.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx() {
            // Ties the instance to its markup path, from which ASP.NET derives the control's
            // template source directory used when the control resolves relative URLs.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Riddles/RiddlesActivityControl.ascx";
            // Only the first construction finds false; the body only ever writes true, so repeated
            // or concurrent entry leaves the same result.
            if ((global::ASP.objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast: a profile object of another type throws InvalidCastException,
                // while a null profile comes back as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Direct cast of the running HttpApplication; an application object of any other
                // type throws InvalidCastException.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The builders below share one pattern: create the child, store it in the inherited
        /// member, apply the skin, then set the ID and any other properties, and return it for
        /// __BuildControlTree to append.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            // The member is set before any further setup, so it refers to the same object that
            // later joins the Controls collection.
            this.tooltipOnButton = @__ctrl;
            // The page's StyleSheetTheme skin is applied first, so any property set after this
            // line overrides a skinned value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[1] and renders inside the h2 with class activity.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControltitleLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.titleLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "titleLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[2], rendered directly after the title's h2 inside the learningTop div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmHeaderToolBar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmHeaderToolBar = @__ctrl;
            // A nested user control is set up with InitializeAsUserControl, which gives it the
            // page and runs its own initialization, instead of having a skin applied like the
            // plain controls.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmHeaderToolBar";
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __parser0 = @__ctrl;
            // The array order is the order handed to SelvivikButtonCollection.
            Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] __arrayBind0 = new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Exit,
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help};
            // Assigned only after InitializeAsUserControl, so the toolbar already has its page
            // when it receives the collection holding Exit then Help.
            __parser0.Buttons = new global::Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(__arrayBind0);
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[3], which the render method places inside the chronometer div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControlmessageLabel() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.messageLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "messageLabel";
            // Set after the skin, so a skin cannot make it visible; while Visible is false
            // RenderControl writes nothing and the chronometer div stays empty.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[4], rendered inside the h2 of the instructionArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControlinstructionLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.instructionLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "instructionLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[5], rendered after the instruction h2 but still inside the
        /// instructionArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[6], the last child inside the learningTop div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[7], rendered after learningTop closes and just before the root div
        /// ends.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlsubActivityPanel() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.subActivityPanel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "subActivityPanel";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // A whitespace literal is the panel's only child at this point, so unless children are
            // added later the panel renders its tag around that whitespace alone.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// No whitespace literals are added between children, so Controls holds exactly eight
        /// entries: tooltip 0, title 1, toolbar 2, message 3, instruction 4, screen helper 5,
        /// activity information 6, panel 7.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx __ctrl) {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1;
            @__ctrl1 = this.__BuildControltooltipOnButton();
            // __ctrl is the control itself, passed in by FrameworkInitialize; each
            // AddParsedSubObject call appends to its Controls collection, so call order fixes the
            // index.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.__BuildControltitleLabel();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3;
            @__ctrl3 = this.__BuildControltmmHeaderToolBar();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl4;
            @__ctrl4 = this.__BuildControlmessageLabel();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.Label @__ctrl5;
            @__ctrl5 = this.__BuildControlinstructionLabel();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl6;
            @__ctrl6 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl7;
            @__ctrl7 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.Panel @__ctrl8;
            @__ctrl8 = this.__BuildControlsubActivityPanel();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Once a render delegate is set, rendering the children calls __Render__control1
            // instead of rendering Controls in sequence, so the static HTML lives only in that
            // method.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is the control the delegate was registered on, here this. Adding a
        /// child in __BuildControlTree shifts every later index, and removing one makes Controls[7]
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            // The root div takes the runtime ClientID, so with a ClientID of riddles1 the output
            // begins with a div whose id is riddles1 and whose class is riddles.
            __w.Write(this.ClientID);
            __w.Write("\" class=\"riddles\">\r\n    ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        </h2>\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        <div class=\"chronometer\">\r\n            ");
            // Controls[3] is the message label, so the chronometer div shows it only while it is
            // visible.
            parameterContainer.Controls[3].RenderControl(__w);
            // instructionArea is written as a fixed id, unlike the root div, whose id comes from
            // ClientID.
            __w.Write("\r\n        </div>\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("</h2>\r\n            ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        ///FrameworkInitialize 方法。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the child tree is built, so the children and
            // the render delegate exist before the later lifecycle stages run.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        #endregion
    }
}
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Selvivik.TellMeMore.Web.Learning;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx 。
    ///</summary>
    public class objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx : RiddlesSubActivityControl {
        
        #region Web 表单设计器生成的代码
        /// <summary>
        /// Static flag shared by every instance of this type, set true by the first construction.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx() {
            // Markup path for this control; ASP.NET derives the template source directory from it.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Riddles/RiddlesSubActivityControl.ascx";
            // Only the first construction sees false; later or concurrent entries only write true
            // again.
            if ((global::ASP.objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast: a profile of another type throws, and a null profile yields null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // A direct cast of the running application object to global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Becomes Controls[0], the only child inside the definitionArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControldefinitionLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.definitionLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "definitionLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[1], the first child of the textZoneArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControlquestionLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.questionLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "questionLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// A server-side div that becomes Controls[2]; the class attribute set through
        /// IAttributeAccessor is rendered as class inputArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlinputArea() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.inputArea = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "inputArea");
            // The server ID only names the control; the rendered id comes from its ClientID.
            @__ctrl.ID = "inputArea";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace is its only child here, so the div renders empty apart from that
            // whitespace unless children are added later.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Server-side div with class keyboardArea that becomes Controls[3], the last child inside
        /// textZoneArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlkeyboardArea() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.keyboardArea = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "keyboardArea");
            @__ctrl.ID = "keyboardArea";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// The solution button is the second child of assistanceArea, not a direct child of this
        /// control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlsolutionButton() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.solutionButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // After the ID, a Style attribute of display: none is added, so the button is still
            // written to the page but hidden by CSS, unlike a control with Visible false, which
            // writes nothing.
            @__ctrl.ID = "solutionButton";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "display: none");
            return @__ctrl;
        }
        
        /// <summary>
        /// The confirm button follows the solution button inside assistanceArea and carries no
        /// inline style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlconfirmButton() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.confirmButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "confirmButton";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[4]; its id comes from ClientID, while its class is buttonList.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlassistanceArea() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.assistanceArea = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "buttonList");
            @__ctrl.ID = "assistanceArea";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Literals and buttons alternate, so this div's Controls has five entries: literal,
            // solutionButton, literal, confirmButton, literal. They render in that order because
            // no render delegate is set on this div.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl1;
            @__ctrl1 = this.__BuildControlsolutionButton();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl2;
            @__ctrl2 = this.__BuildControlconfirmButton();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[5]; whitespace is its only child at this point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlhintArea() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.hintArea = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "hintArea");
            @__ctrl.ID = "hintArea";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[6], rendered inside the SoundContainer div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControltmmSoundPlayer() {
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Seven children are added with no whitespace between them, so their indexes are 0 to 6 in
        /// call order and must match __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx __ctrl) {
            global::System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.__BuildControldefinitionLabel();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.__BuildControlquestionLabel();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.__BuildControlinputArea();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4;
            @__ctrl4 = this.__BuildControlkeyboardArea();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5;
            @__ctrl5 = this.__BuildControlassistanceArea();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl6;
            @__ctrl6 = this.__BuildControlhintArea();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl7;
            @__ctrl7 = this.__BuildControltmmSoundPlayer();
            @__parser.AddParsedSubObject(@__ctrl7);
            // From here on this control's children are rendered through __Render__control1, which
            // supplies all the fixed markup.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Renders the children by fixed index inside static HTML. Reordering or removing a builder
        /// call in __BuildControlTree moves each child into a different div or makes Controls[6]
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            // With a ClientID of sub1, the output begins with a div whose id is sub1 and whose
            // class is contentArea.
            __w.Write(this.ClientID);
            __w.Write("\" class=\"contentArea\">\r\n    <div class=\"definitionArea\">\r\n        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</div>\r\n    <div class=\"textZoneArea\">\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n    ");
            parameterContainer.Controls[5].RenderControl(__w);
            // SoundContainer is a fixed literal id, so it does not depend on ClientID.
            __w.Write("\r\n    <div id=\"SoundContainer\" class=\"scoreArea\">\r\n        ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n</div>\r\n");
        }
        
        /// <summary>
        ///FrameworkInitialize 方法。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base runs first, then the tree and render delegate are built on this control.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        #endregion
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_a7g8que_。
    ///</summary>
    internal class FastObjectFactory_app_web_a7g8que_ {
        
        /// <summary>
        /// The private constructor means no instance of the factory is created; it is reached only
        /// through its static members.
        /// </summary>
        private FastObjectFactory_app_web_a7g8que_() {
        }
        
        /// <summary>
        ///创建 ASP.objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx 的实例。
        ///</summary>
        private static object Create_ASP_objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx() {
            // Each call constructs a new control, so the constructor's static flag changes only on
            // the first call.
            return new ASP.objects_usercontrols_learning_training_riddles_riddlesactivitycontrol_ascx();
        }
        
        /// <summary>
        ///创建 ASP.objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx 的实例。
        ///</summary>
        private static object Create_ASP_objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx() {
            // Returns a new sub-activity control typed as object; its constructor sets its virtual
            // path.
            return new ASP.objects_usercontrols_learning_training_riddles_riddlessubactivitycontrol_ascx();
        }
    }
}
#pragma warning restore 1591
