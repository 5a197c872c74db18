/*
 * Builds and renders the audio-diffusion crosswords activity user control on top of its base
 * class. When the framework initializes the control, FrameworkInitialize runs the base setup and
 * then __BuildControlTree. That method creates eight child controls, one builder each, stores each
 * in its inherited field and adds them to Controls in a fixed order. It then installs
 * __Render__control1 as the render delegate, which writes the surrounding markup and renders each
 * child by its index in Controls. Because of this, the order of adds in the tree builder and the
 * indexes in the render method must always change together.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Derives from the activity base class; the fields this class assigns (tootipOnButton,
    /// lblTitle, tmmToolbar, pnlSubActivity and the rest) are not declared here, so they come from
    /// that base and are filled while the child tree is built.
    /// </summary>
    public class objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.CrosswordsAudioDiffusionActivityControl {
        
        /// <summary>
        /// Shared by every instance of this class; the first constructor call sets it to true and
        /// later calls leave it unchanged.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionactivitycontrol_ascx() {
            // Records this control's .ascx path relative to the application root; it is set in the
            // constructor, before any child control exists.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsAudioDiffusionActivity" +
                "Control.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the request's profile as DefaultProfile; this is a direct cast, so it throws
        /// InvalidCastException if the context holds a profile of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returns the running HttpApplication typed as this application's global_asax class; as a
        /// direct cast, it throws if the application object is of some other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the tooltip control, binds it to the inherited field and gives it its ID; it
        /// becomes Controls[0] and renders first inside the outer crosswords div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.TooltipControl @__BuildControltootipOnButton() {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tootipOnButton = @__ctrl;
            // The page's style sheet theme skin is applied before the ID or any other property is
            // set, so any value set afterwards in a builder wins over the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipOnButton";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the title label, Controls[1], whose output lands inside the h2 with class
        /// activity.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the nested toolbar user control, Controls[2]; as a user control it is tied to the
        /// page with InitializeAsUserControl instead of a skin call.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__BuildControltmmToolbar() {
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            // This activity's toolbar gets two buttons, ReplaySmall then NextSmall, in that order;
            // the translation activity control below passes only NextSmall.
            @__ctrl.Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.ReplaySmall,
                        Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.NextSmall});
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the instructions label, Controls[3], written inside the h2 of the div with id
        /// instructionArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblInstructions() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the screen helper, Controls[4], rendered in the instruction div right after the
        /// instructions heading.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.ScreenHelperControl @__BuildControlscreenHelper() {
            Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the activity information control, Controls[5], placed after the instruction div
        /// but still inside the learningTop div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__BuildControlactivityInformation() {
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the panel that holds the sub-activity, Controls[6], rendered between the
        /// Crosswords start and end markers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlpnlSubActivity() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "padding-top:3px;");
            // The panel carries the inline padding-top set above; the whitespace literal added
            // next becomes the panel's own child, not this control's, so it does not shift the
            // indexes the render method uses.
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the sound player, Controls[7], the last child, rendered inside the SoundContainer
        /// div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__BuildControltmmSoundPlayer() {
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the eight children to this control in exactly the slots Controls[0] to Controls[7]
        /// that __Render__control1 reads; reordering, adding or dropping a child here without
        /// matching the indexes there renders the wrong control in a slot or makes the indexer
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.@__BuildControltootipOnButton();
            System.Web.UI.IParserAccessor @__parser;
            // One parser accessor, cast from the control passed in, is reused for every add, so
            // all eight children land in that control's Controls collection.
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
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
            // No literal markup is added as a child of this control; instead this delegate writes
            // all static markup and renders each child at its place.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is the control the delegate was set on, here this instance; trace: a
        /// div with id ClientID and class crosswords, tooltip (0), learningTop with the title h2
        /// (1), toolbar (2), instruction div with the instructions h2 (3) and screen helper (4),
        /// then activity information (5).
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\" class=\"crosswords\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n <div class=\"learningTop\"> \r\n        <h2 class=\"activity\">");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</h2>\r\n");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n          <h2>");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("</h2>");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        \r\n          <!-- Crosswords start -->\r\n                " +
                    "");
            // The sub-activity panel (6) is the only child between the Crosswords markers; the
            // crosswords div closes right after it.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n    <!-- Crosswords end -->   \r\n</div>\r\n <!-- SoundContainer start -->\r\n   " +
                    " <div id=\"SoundContainer\">\r\n        ");
            // The sound player (7) sits in SoundContainer, which is written after the crosswords
            // div closes, so it is a sibling of that div and not inside it.
            parameterContainer.Controls[7].RenderControl(__w);
            // The output ends with an empty div with id defaultPosition hidden by display:none;
            // the translation activity control does not write this div.
            __w.Write("\r\n    </div>\r\n    <!-- SoundContainer end -->\r\n     <div id=\"defaultPosition\" " +
                    "style=\"display:none\"></div>");
        }
        /// <summary>
        /// Base initialization runs first and the child tree is built afterwards on this instance,
        /// so the inherited child fields are set only once this method has returned.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
