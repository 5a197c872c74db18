/*
 * Builds the control tree of the guided-mode audio and PDA export user control over its
 * code-behind base class. FrameworkInitialize calls __BuildControlTree, which appends, in document
 * order, a heading with a localized description, two instances of the same guided-mode data-list
 * user control placed in left and right columns, a hidden tips area, and then Export and Cancel
 * buttons. Every builder stores its control in the inherited field of the same name before
 * returning it, so the base class works on the rendered instances. No data binding and no event
 * wiring happen in this file.
 */
namespace ASP {
    /// <summary>
    /// "Objects/UserControls/Learning/Training/AudioAndPDAExports/GuidedModeAudioAndPDA.ascx.cs"
    /// </summary>
    public class objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx : Selvivik.TellMeMore.Web.Learning.GuidedModeAudioAndPDA {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Localize __BuildControllocDescription() {
            System.Web.UI.WebControls.Localize locDescription = new System.Web.UI.WebControls.Localize();
            // The description gets no text here; it renders whatever the base class assigns
            // through locDescription, or nothing.
            this.locDescription = locDescription;
            locDescription.ID = "locDescription";
            return locDescription;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx __BuildControltmmGuidedModeDataListLeft() {
            // The left and right lists are two separate instances of one control type and differ
            // only in ID and field, so anything that makes their content differ comes from outside
            // these builders.
            objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx tmmGuidedModeDataListLeft = new objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx();
            this.tmmGuidedModeDataListLeft = tmmGuidedModeDataListLeft;
            // InitializeAsUserControl is called before the control joins the tree so it is bound
            // to this page and can build its own children.
            tmmGuidedModeDataListLeft.InitializeAsUserControl(this.Page);
            // A user control is a naming container, so this ID prefixes the client IDs of
            // everything inside the list; renaming it changes those HTML ids.
            tmmGuidedModeDataListLeft.ID = "tmmGuidedModeDataListLeft";
            return tmmGuidedModeDataListLeft;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx __BuildControltmmGuidedModeDataListRight() {
            objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx tmmGuidedModeDataListRight = new objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx();
            this.tmmGuidedModeDataListRight = tmmGuidedModeDataListRight;
            tmmGuidedModeDataListRight.InitializeAsUserControl(this.Page);
            tmmGuidedModeDataListRight.ID = "tmmGuidedModeDataListRight";
            return tmmGuidedModeDataListRight;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControltmmExport() {
            // Both buttons are skinned from the page theme; no text or click handler is set on
            // either one here.
            Selvivik.Web.WebControls.SelvivikButton tmmExport = new Selvivik.Web.WebControls.SelvivikButton();
            this.tmmExport = tmmExport;
            tmmExport.ApplyStyleSheetSkin(this.Page);
            tmmExport.ID = "tmmExport";
            return tmmExport;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControltmmCancel() {
            Selvivik.Web.WebControls.SelvivikButton tmmCancel = new Selvivik.Web.WebControls.SelvivikButton();
            this.tmmCancel = tmmCancel;
            tmmCancel.ApplyStyleSheetSkin(this.Page);
            tmmCancel.ID = "tmmCancel";
            return tmmCancel;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The list element carries id exports_list, and the footer below carries exports_tips
            // and exports_buttons; the same IDs appear in the other export controls, so client
            // script that looks them up depends on them staying unchanged.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

  <dl class=""tablist"" id=""exports_list"">
    <dt class=""title""><h1><span class=""ico"">"));
            System.Web.UI.WebControls.Localize __ctrl1 = this.__BuildControllocDescription();
            // The Localize sits inside span.ico within the h1, so the heading text renders inside
            // the icon span.
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"</span></h1>
    </dt>
    
    <dd class=""left"">
        "));
            objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx __ctrl2 = this.__BuildControltmmGuidedModeDataListLeft();
            // Each list is added inside its own dd column, which the literal before it opens and
            // the literal after it closes; swapping the two builder calls swaps which list is on
            // the left.
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    </dd>
    <dd class=""right"">
        "));
            objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx __ctrl3 = this.__BuildControltmmGuidedModeDataListRight();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    </dd>
  </dl>
  <div class=""fotter"">
    <div class=""text"" id=""exports_tips"" style=""visibility:hidden""><span>&nbsp;</span><a></a></div>
    <div class=""buttonList"" id=""exports_buttons"">        
        "));
            // Export is added before Cancel, which fixes their order in the button bar.
            Selvivik.Web.WebControls.SelvivikButton __ctrl4 = this.__BuildControltmmExport();
            __parser.AddParsedSubObject(__ctrl4);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
        "));
            // Cancel gets the same skin treatment as Export and has only a whitespace literal
            // between them.
            Selvivik.Web.WebControls.SelvivikButton __ctrl5 = this.__BuildControltmmCancel();
            __parser.AddParsedSubObject(__ctrl5);
            // The debugging textarea is inside an HTML comment, so it reaches the browser but is
            // never displayed.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n  </div>\r\n\r\n  <!--<br /><textarea id=\"_debugger\" cols=\"119\" ro" +
                "ws=\"20\"></textarea>-->"));
        }
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile; an InvalidCastException is thrown
                // if Context.Profile is of another type.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to global_asax; an InvalidCastException is
                // thrown if it is of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The tree is built right after base initialization, so both data lists and both
            // buttons exist before Init.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        private static bool @__initialized;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx() {
            // The path ties this instance to its .ascx file for resolving relative URLs.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/AudioAndPDAExports/GuidedModeAudioAndPDA.as" +
                "cx";
            // The static flag is set on the first construction and is read only here.
            if ((objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx.@__initialized == false)) {
                objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx.@__initialized = true;
            }
        }
    }
}
