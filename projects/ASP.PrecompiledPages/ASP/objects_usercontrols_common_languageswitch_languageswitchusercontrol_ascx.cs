/*
 * Builds the language switch's children in render order: a line break, the tip label, a line
 * break, the place holder, and a final line break. Each builder stores its control in the
 * inherited field of the same name before returning it. The base class therefore works on the very
 * instances that render once FrameworkInitialize has run.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx,
    /// written from the code-behind's designer fields: the tip label, then the place holder that
    /// the code-behind fills with the language bar.
    /// </summary>
    public class objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx : global::Selvivik.TellMeMore.Web.LanguageSwitchUserControl {
        
        /// <summary>
        /// Set to true by the first instance built in the AppDomain, and nothing in this class
        /// reads it afterwards.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
            if ((global::ASP.objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Reads Context.Profile on every access. A profile of another type makes the cast
                // throw, and a null Context throws before the cast is reached.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblShowDirection() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblShowDirection = @__ctrl;
            // The skin is applied before the ID, so anything set on the label after this call
            // takes precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblShowDirection";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlplhBarArea() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.plhBarArea = @__ctrl;
            // No skin is applied here, unlike the label. A place holder renders no tag of its own,
            // only its children.
            @__ctrl.ID = "plhBarArea";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Children render in the order they are added, so the label's output comes before
            // whatever plhBarArea contains.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblShowDirection();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl2 = this.@__BuildControlplhBarArea();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs before the tree is built. A second call would add another label and
            // place holder and point both fields at them.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
