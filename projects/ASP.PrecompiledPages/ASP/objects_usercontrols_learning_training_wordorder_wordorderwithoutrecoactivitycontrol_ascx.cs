/*
 * Builds and renders a word-order activity user control derived from
 * WordOrderWithoutRecoActivityControl. During FrameworkInitialize, each __BuildControl method
 * creates one child control, stores it in the matching base-class field and returns it to
 * __BuildControlTree. That method adds the ten children to this control in a fixed order and
 * installs __Render__control1 as the render delegate. At render time the delegate writes the
 * surrounding HTML and renders each child by its position in Controls, so the build order and the
 * indexes used in rendering must stay in step.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.Ajax;
    

    
    /// <summary>
    /// The fields the builders fill, such as lblTitle and tmmToolbar, belong to
    /// WordOrderWithoutRecoActivityControl, so code in that class reaches the same instances that
    /// are added to this control's tree.
    /// </summary>
    public class objects_usercontrols_learning_training_wordorder_wordorderwithoutrecoactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.WordOrderWithoutRecoActivityControl {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordorder_wordorderwithoutrecoactivitycontrol_ascx() {
            // Records the virtual path of the .ascx markup this class stands for; the two string
            // parts join into one path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithoutRecoActivit" +
                "yControl.ascx";
            // __initialized is static, so this branch runs only for the first instance created in
            // the application domain; later instances find it already true.
            if ((__initialized == false)) {
                __initialized = true;
            }
        }

        /// <summary>
        /// Shared by every instance of this class; it starts false and only the constructor sets
        /// it.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Gives a typed view of the request's application object, with the same cast rules as
        /// Profile.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltootipOnButton() {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            base.tootipOnButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipOnButton";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            base.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // The toolbar gets exactly two buttons, ChangeAppPreferences followed by Help, in that
            // order.
            @__ctrl.Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.ChangeAppPreferences,
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help});
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikLabel __BuildControltmmMessage() {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            base.tmmMessage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmMessage";
            // The message label starts invisible, so nothing appears inside the chronometer div
            // until code sets Visible to true.
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblInstruction() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.lblInstruction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstruction";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            base.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            base.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks __BuildControlprimaryGrammarLinks() {
            Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks();
            base.primaryGrammarLinks = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "primaryGrammarLinks";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControltmmSoundPlayer() {
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            base.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_wordorder_wordorderwithoutrecoactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl0;
            @__ctrl0 = this.__BuildControltootipOnButton();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl0);
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl1);
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl2;
            @__ctrl2 = this.__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl2);
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl3;
            @__ctrl3 = this.__BuildControltmmMessage();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Label @__ctrl4;
            @__ctrl4 = this.__BuildControllblInstruction();
            @__parser.AddParsedSubObject(@__ctrl4);
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5;
            @__ctrl5 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6;
            @__ctrl6 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl7;
            @__ctrl7 = this.__BuildControlprimaryGrammarLinks();
            @__parser.AddParsedSubObject(@__ctrl7);
            System.Web.UI.WebControls.Panel @__ctrl8;
            @__ctrl8 = this.__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl8);
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl9;
            @__ctrl9 = this.__BuildControltmmSoundPlayer();
            @__parser.AddParsedSubObject(@__ctrl9);
            // Replaces default child rendering with __Render__control1, which receives this
            // control as parameterContainer and places the children inside fixed HTML.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes a root div whose id is this instance's ClientID and wraps each child in its own
        /// markup. For example, Controls[1], the title label, lands inside the h2 with class
        /// activity, and Controls[3], the message label, lands inside the chronometer div.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"");

            __w.Write(this.ClientID);

            __w.Write("\" class=\"wordOrder\">\r\n  ");

            // The tooltip renders first, ahead of the learningTop block.
            parameterContainer.Controls[0].RenderControl(__w);

            __w.Write("\r\n    <div class=\"learningTop\"> \r\n        <h2 class=\"activity\">");

            parameterContainer.Controls[1].RenderControl(__w);

            __w.Write("</h2>\r\n        ");

            parameterContainer.Controls[2].RenderControl(__w);

            __w.Write("\r\n        <div class=\"chronometer\">\r\n          ");

            parameterContainer.Controls[3].RenderControl(__w);

            __w.Write("\r\n        </div>        \r\n        <div class=\"instruction\" id=\"instructionArea\">        \r" +
                    "\n            <h2>");

            // Controls[4], the instruction label, becomes the heading of instructionArea, and
            // Controls[5], the screen helper, follows it inside the same div.
            parameterContainer.Controls[4].RenderControl(__w);

            __w.Write("</h2>\r\n            ");

            parameterContainer.Controls[5].RenderControl(__w);

            __w.Write("\r\n        </div>\r\n        ");

            // Controls[6], the activity information, renders after the instruction area and is
            // still inside learningTop.
            parameterContainer.Controls[6].RenderControl(__w);

            __w.Write("\r\n    </div>\r\n    <div class=\"primarygrammar\">\r\n        ");

            parameterContainer.Controls[7].RenderControl(__w);

            __w.Write("\r\n    </div>\r\n    ");

            // The sub-activity panel sits directly in the root div, below the grammar links block.
            parameterContainer.Controls[8].RenderControl(__w);

            __w.Write("\r\n</div>\r\n\r\n<div id=\"SoundContainer\">\r\n    ");

            // The sound player renders in a separate SoundContainer div placed after the root div
            // has closed.
            parameterContainer.Controls[9].RenderControl(__w);

            __w.Write("\r\n</div>\r\n");

        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}
