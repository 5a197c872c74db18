/*
 * Builds the child controls of the writing activity user control and writes its HTML layout around
 * them. FrameworkInitialize runs the tree builder. It creates seven children, one builder method
 * each, stores each in a field inherited from WritingActivityControl, and adds them to Controls in
 * a fixed order. The tree builder then installs __Render__control1 as the render delegate. That
 * method writes static markup and renders each child by its index in Controls, so the order of
 * additions and the indexes used in rendering must always change together.
 */
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP {
    
    /// <summary>
    /// The class assigns tootipOnButton, lblTitle and the other child fields without declaring
    /// them, so those fields come from WritingActivityControl.
    /// </summary>
    public class objects_usercontrols_learning_training_writing_writingactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.WritingActivityControl {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain. The constructor
        /// sets it to true on the first construction only.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_writing_writingactivitycontrol_ascx() {
            // Points the control at its .ascx markup path, which ASP.NET uses to resolve
            // app-relative (~/) URLs for this control.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Writing/WritingActivityControl.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile. If the configured profile object
                // is of another type, the cast throws InvalidCastException when this property is
                // read.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Same pattern for the application object: the cast to global_asax throws if the
                // running HttpApplication is not that type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each builder method makes one child and assigns it to its inherited field before it
        /// joins the tree, so base-class code can reach it by name. It then applies the page's
        /// stylesheet-theme skin before setting other properties, so any property assigned after
        /// the skin takes precedence over the skin's value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltootipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tootipOnButton = @__ctrl;
            this.tootipOnButton.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipOnButton";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikLabel __BuildControllblTitle() {
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikLabel();
            this.lblTitle = @__ctrl;
            this.lblTitle.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblInstructions() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            this.lblInstructions.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            this.screenHelper.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            this.activityInformation.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks __BuildControlprimaryGrammarLinks() {
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks();
            this.primaryGrammarLinks = @__ctrl;
            this.primaryGrammarLinks.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "primaryGrammarLinks";
            return @__ctrl;
        }
        
        /// <summary>
        /// The panel is the last child added, so it sits at index 6 and is rendered last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            this.pnlSubActivity.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the children in this order, which fixes their indexes: tootipOnButton 0, lblTitle
        /// 1, lblInstructions 2, screenHelper 3, activityInformation 4, primaryGrammarLinks 5,
        /// pnlSubActivity 6. Inserting or removing one here shifts every later index that
        /// __Render__control1 reads.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_writing_writingactivitycontrol_ascx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.__BuildControltootipOnButton();
            __parser.AddParsedSubObject(@__ctrl1);
            
            global::Selvivik.Web.WebControls.SelvivikLabel @__ctrl2 = this.__BuildControllblTitle();
            __parser.AddParsedSubObject(@__ctrl2);
            
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.__BuildControllblInstructions();
            __parser.AddParsedSubObject(@__ctrl3);
            
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl4 = this.__BuildControlscreenHelper();
            __parser.AddParsedSubObject(@__ctrl4);
            
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl5 = this.__BuildControlactivityInformation();
            __parser.AddParsedSubObject(@__ctrl5);
            
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl6 = this.__BuildControlprimaryGrammarLinks();
            __parser.AddParsedSubObject(@__ctrl6);
            
            global::System.Web.UI.WebControls.Panel @__ctrl7 = this.__BuildControlpnlSubActivity();
            __parser.AddParsedSubObject(@__ctrl7);
            // Once a render delegate is set, the control renders through __Render__control1
            // instead of rendering its children in sequence. A child that the delegate does not
            // render by index never appears in the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is the control that owns the delegate, this control, so its Controls
        /// are the seven children added by the tree builder. The markup opens a div with class
        /// writing and closes it after the last child.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");

            // The outer div takes ClientID as its id, so the element id matches the control's
            // naming-container-qualified id on the page.
            __w.Write(this.ClientID);


            __w.Write("\" class=\"writing\">\r\n    ");

            // Index 0, the tooltip, renders inside the outer div ahead of the learningTop block.
            parameterContainer.Controls[0].RenderControl(__w);


            __w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">");

            // lblTitle (index 1) forms the text of the h2 with class activity.
            parameterContainer.Controls[1].RenderControl(__w);


            __w.Write("\r\n           </h2>\r\n        \r\n\r\n        <div class=\"insteadToolbar\"></div>\r\n        <div cla" +
                    "ss=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");

            // lblInstructions (index 2) fills the h2 of the instructionArea div. screenHelper
            // (index 3) follows in the same div.
            parameterContainer.Controls[2].RenderControl(__w);


            __w.Write("</h2>\r\n            ");

            parameterContainer.Controls[3].RenderControl(__w);


            __w.Write("\r\n        </div>\r\n        ");

            // activityInformation (index 4) comes after instructionArea but still inside
            // learningTop.
            parameterContainer.Controls[4].RenderControl(__w);


            __w.Write("\r\n    </div>\r\n     <div class=\"primarygrammar\">\r\n        ");

            // primaryGrammarLinks (index 5) is the only content of the primarygrammar div.
            parameterContainer.Controls[5].RenderControl(__w);


            __w.Write("\r\n    </div>\r\n    ");

            // pnlSubActivity (index 6) renders directly inside the outer writing div, after
            // primarygrammar.
            parameterContainer.Controls[6].RenderControl(__w);


            __w.Write("\r\n\r\n        \r\n</div>\r\n");
        }
        
        /// <summary>
        /// Runs before Init. Calling the base first keeps its setup. Building the tree here means
        /// the inherited fields are set and the children exist before any Init or Load code in the
        /// base class runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
