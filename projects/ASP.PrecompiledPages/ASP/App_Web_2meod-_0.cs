/*
 * Two user-control classes each build the same set of child controls and render them inside fixed
 * HTML markup. They differ only in their base class and in the .ascx path they report. For each
 * class, the constructor records the path. FrameworkInitialize then calls __BuildControlTree,
 * which runs one builder per child in a fixed order, adds each result as a child and installs a
 * render delegate. At render time that delegate writes literal markup and draws each child by its
 * position in Controls, so the build order and the render indices must stay in step.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// The control for the key grammar explanation activity. The child-control fields it fills
    /// (tooltipOnButton, lblActivityTitle, tmmToolbar and the rest) are not declared here and the
    /// class is not partial, so they must come from KeyGrammarExplanationActivityControl.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(System.Web.UI.FileLevelUserControlBuilder))]
    public class objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.KeyGrammarExplanationActivityControl {
        
        /// <summary>
        /// This flag is static, so all instances of this class share one value: the first
        /// constructor call sets it to true and later calls leave it unchanged.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Stores the .ascx path that the control answers to; the child tree is not built here but
        /// later, in FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx() {
            // The two concatenated literals join into one continuous path; the split falls inside
            // the file name, so both halves must be edited together.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarExplanation/KeyGrammarExplanationActivi" +
                "tyControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the request's profile cast to DefaultProfile; if the configured profile is of
        /// another type, the explicit cast throws InvalidCastException when this property is read.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Exposes the running application object as the ASP.global_asax type; the cast throws if
        /// Context.ApplicationInstance is any other type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each builder below follows the same steps: create the control, store it in its
        /// base-class field, apply the page's theme skin, then set a fixed ID. The field is
        /// assigned first, so base-class code sees the instance as soon as the tree is built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tooltipOnButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControllblActivityTitle() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblActivityTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblActivityTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the other children, the toolbar is itself a user control, so it is set up with
        /// InitializeAsUserControl instead of a skin; that call ties it to this page so its own
        /// child controls get built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // The toolbar is given a button collection holding only the Exercise button type. It
            // is then styled visibility:hidden, which under CSS keeps its layout space while
            // hiding it, unlike display:none.
            @__ctrl.Buttons = new global::Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Exercise});
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility:hidden");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControllblInstruction() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblInstruction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstruction";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        /// <summary>
        /// The panel starts with one whitespace LiteralControl as its only child, so anything added
        /// to pnlSubActivity later comes after index 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the seven children in a fixed order (tooltip, title, toolbar, instruction, screen
        /// helper, activity information, panel), which gives them indices 0 to 6 in Controls.
        /// __Render__control1 relies on exactly these indices.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx @__ctrl) {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.__BuildControltooltipOnButton();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The parser accessor is taken from the root control, so every child lands directly
            // under this user control rather than nested under another child.
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl2 = this.__BuildControllblActivityTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3 = this.__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl4 = this.__BuildControllblInstruction();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.Panel @__ctrl7 = this.__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl7);
            // With a render delegate set, the control renders through __Render__control1 rather
            // than just emitting its children in sequence; the root control is passed in as
            // parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the control's HTML shell and draws each child at its slot. For example,
        /// Controls[1] (the title label) goes inside the h2 with class activity, and Controls[3]
        /// (the instruction label) goes inside the instructionArea heading.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            // The outer div takes the server-assigned ClientID, so its id follows naming-container
            // prefixes, whereas the inner ids instructionArea and footerArea are fixed strings.
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"grammarExplanations\">\r\n    ");
            // Controls[0] is the tooltip. If a child is inserted, removed or reordered in
            // __BuildControlTree, every index from that point on must shift to match.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n        </h2>\r\n        ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                " +
                "");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                <span></span>\r\n            </h2>\r\n            ");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n    ");
            parameterContainer.Controls[6].RenderControl(@__w);
            // The footer div is empty and has an empty class attribute; it closes the outer
            // grammarExplanations wrapper opened at the start of this method.
            @__w.Write("\r\n    <div class=\"\" id=\"footerArea\">\r\n    </div>\r\n</div>\r\n");
        }
        
        /// <summary>
        /// The base setup runs first, and then the child tree is built here. This happens during
        /// construction-time initialization, before the Init event, so the child fields are already
        /// set when lifecycle handlers run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// The free-mode counterpart of the key control above. It has an identical child tree and
    /// markup, and inherits from FreeModeGrammarExplanationActivityControl, which must declare the
    /// child fields assigned below.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(System.Web.UI.FileLevelUserControlBuilder))]
    public class objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.FreeModeGrammarExplanationActivityControl {
        
        /// <summary>
        /// This static flag is shared only by instances of this free-mode class and is separate
        /// from the flag in the key control class.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx() {
            // Reports the FreeModeGrammarExplanationActivityControl.ascx path; the string is split
            // across two literals in the middle of the file name.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarExplanation/FreeModeGrammarExplanat" +
                "ionActivityControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Reading this property throws InvalidCastException unless the profile on the current
        /// context is a DefaultProfile.
        /// </summary>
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
        /// Creates the tooltip, records it in tooltipOnButton, skins it from the page theme and
        /// names it tooltipOnButton; this becomes child index 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tooltipOnButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControllblActivityTitle() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblActivityTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblActivityTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            // The nested toolbar user control is initialized against this page before its ID and
            // buttons are set, matching the order used in the key control.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // The toolbar gets only an Exercise button and is hidden by an inline
            // visibility:hidden style, which still reserves its space in the layout.
            @__ctrl.Buttons = new global::Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Exercise});
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility:hidden");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControllblInstruction() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblInstruction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstruction";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The single whitespace literal becomes the panel's first child, so the panel renders
            // as a container holding a line break and indentation until other controls are added.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// This builds the same seven-child sequence as the key control. Changing the order here
        /// without updating the Controls indices in __Render__control1 would draw the wrong child
        /// in each slot, and removing a child would throw ArgumentOutOfRangeException at index 6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx @__ctrl) {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.__BuildControltooltipOnButton();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl2 = this.__BuildControllblActivityTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3 = this.__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl4 = this.__BuildControllblInstruction();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.Panel @__ctrl7 = this.__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl7);
            // Points rendering at this class's own __Render__control1, so the two classes can
            // change their markup independently.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Interleaves the fixed markup with the seven children. The activity information (index 5)
        /// closes the learningTop div, and the sub-activity panel (index 6) sits between it and the
        /// footer.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"grammarExplanations\">\r\n    ");
            // Index 0 here is the tooltip added first in __BuildControlTree, rendered ahead of the
            // learningTop section.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n        </h2>\r\n        ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                " +
                "");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                <span></span>\r\n            </h2>\r\n            ");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n    ");
            parameterContainer.Controls[6].RenderControl(@__w);
            // This closes the outer div whose id was taken from ClientID; the empty footerArea div
            // comes just before it.
            @__w.Write("\r\n    <div class=\"\" id=\"footerArea\">\r\n    </div>\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Runs the base initialization and then builds the tree, so the child controls exist
        /// before any later lifecycle stage of this control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The control passes itself as the root, so every child is attached directly beneath
            // this user control.
            this.__BuildControlTree(this);
        }
    }
}
