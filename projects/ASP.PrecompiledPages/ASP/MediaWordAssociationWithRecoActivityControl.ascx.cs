/*
 * Builds the fixed set of child controls for the media word association activity with recognition,
 * and renders them inside hand-written HTML. The constructor records the control's app-relative
 * path. When the page framework calls FrameworkInitialize, the tree builder calls one builder per
 * child, adds the eight results as children in a fixed order, and installs a custom render method.
 * That render method writes literal markup and renders the children by position, so the order in
 * which they are added and the indexes used while rendering must stay in step. Each builder also
 * stores its control in a member inherited from the base class, so the base-class logic can reach
 * every child by name.
 */
namespace ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Derives from the activity's base control. FrameworkInitialize is the only member overridden
    /// here; the rest only builds the children and assigns them to the inherited members.
    /// </summary>
    public class objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.MediaWordAssociationWithRecoActivityControl {
        /// <summary>
        /// Static, so it is shared by every instance of this class. The constructor sets it to true
        /// when the first instance is created, and nothing here resets it.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx() {
            // Relative URLs and theme lookups for this control resolve against this path. The two
            // literals are joined into one constant string.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationW" +
                "ithRecoActivityControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx.__initialized = true;
            }
        }
        /// <summary>
        /// Casts the request's profile to DefaultProfile. The cast throws if the configured profile
        /// object is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Same pattern for the application object, typed as the site's global_asax class; a
        /// different application type makes the cast throw.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.TooltipControl @__BuildControltootipOnButton() {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tootipOnButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipOnButton";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__BuildControltmmToolbar() {
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // The toolbar receives a collection of exactly two button types, Repeat then Pause.
            // Editing this array changes the set of buttons handed to the toolbar.
            @__ctrl.Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Repeat,
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Pause});
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblInstructions() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.ScreenHelperControl @__BuildControlscreenHelper() {
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__BuildControlactivityInformation() {
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Panel @__BuildControlpnlSubActivity() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__BuildControltmmSoundPlayer() {
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.@__BuildControltootipOnButton();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Label @__ctrl2 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3 = this.@__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControllblInstructions();
            @__parser.AddParsedSubObject(@__ctrl4);
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5 = this.@__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6 = this.@__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.WebControls.Panel @__ctrl7 = this.@__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl7);
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl8 = this.@__BuildControltmmSoundPlayer();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is this control, so each Controls[n] is the nth child added by the
        /// tree builder. For example, if the panel were added second instead of seventh,
        /// Controls[1] would be the panel and it would appear inside the activity h2, while the
        /// title label moved into the sub-activity slot.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div id=\"");
            // The root div's id is the ClientID, so client script and styles can find this
            // instance's root element.
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"mediaWordAssociation\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            @__w.Write("\r\n");
            @__w.Write(" <div class=\"learningTop\"> \r\n        <h2 class=\"activity\">");
            parameterContainer.Controls[1].RenderControl(__w);
            @__w.Write("</h2>\r\n");
            parameterContainer.Controls[2].RenderControl(__w);
            @__w.Write("\r\n\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n        <h2>\r\n          ");
            parameterContainer.Controls[3].RenderControl(__w);
            @__w.Write("</h2>");
            parameterContainer.Controls[4].RenderControl(__w);
            @__w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(__w);
            // This closing tag ends the learningTop div opened above. After it, only the panel
            // sits between the start and end comments inside the root div.
            @__w.Write("\r\n        </div>\r\n        \r\n          <!-- MediaWordAssociation start -->\r\n                ");
            parameterContainer.Controls[6].RenderControl(__w);
            // Closes the root div before SoundContainer, so the sound player lies outside the
            // element that carries the ClientID. SoundContainer's id is a fixed string, not
            // derived from ClientID.
            @__w.Write("\r\n    <!-- MediaWordAssociation end -->\r\n        \r\n\r\n</div>\r\n <!-- SoundContainer start -->\r\n    <div id=\"SoundContainer\">\r\n        ");
            parameterContainer.Controls[7].RenderControl(__w);
            // Finishes with an empty, hidden div whose id is the fixed string defaultPosition.
            @__w.Write("\r\n    </div>\r\n    <!-- SoundContainer end -->\r\n    <div id=\"defaultPosition\" style=\"display:none\"></div>");
        }
        
        /// <summary>
        /// The base call runs first, then the child tree is built. This way the children and the
        /// render delegate exist before the control enters the later lifecycle stages.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
