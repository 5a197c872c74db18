/*
 * Builds the role-choice control as children placed directly under the user control: a title label
 * inside an h1, a radio-button list of roles and a confirm button, separated by newline literals.
 * FrameworkInitialize calls __BuildControlTree after the base setup. That method calls each
 * builder in render order, so the base-class fields lblTitle, rblRoles and btnConfirm are set only
 * once the tree has been built.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/SystemManagement/SessionManagement/RoleChoosingUserControl.ascx,
    /// written from the code-behind's designer fields: the title, the list of roles and the
    /// confirm button, whose Click runs the code-behind's ButtonConfirm_Click.
    /// </summary>
    public class objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx : global::Selvivik.TellMeMore.Web.SystemManagement.RoleChoosingUserControl {
        
        /// <summary>
        /// Shared by all instances; the first constructor call sets it to true.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/SessionManagement/RoleChoosingUserControl.as" +
                "cx";
            if ((global::ASP.objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Direct cast, so it throws InvalidCastException when the profile in the context is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Direct cast to global_asax; an application instance of any other type throws.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButtonList @__BuildControlrblRoles() {
            global::System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.RadioButtonList();
            this.rblRoles = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The fixed ID gives the list the unique name its posted selection is read back under,
            // so changing it breaks matching of the submitted radio value.
            @__ctrl.ID = "rblRoles";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnConfirm() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnConfirm = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnConfirm";
            // The handler is attached while the button is being built, before it joins the tree,
            // so it is already in place when postback events are raised.
            @__ctrl.Click += new System.EventHandler(this.ButtonConfirm_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // This literal opens the h1 and the next one closes it, so the title label is the
            // heading's only content and the two literals must change together.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<h1>"));
            @__parser.AddParsedSubObject(this.@__BuildControllblTitle());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1>\r\n"));
            @__parser.AddParsedSubObject(this.@__BuildControlrblRoles());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(this.@__BuildControlbtnConfirm());
            // The trailing newline after the button is the last child of the control.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree is built; the three fields are null until this
            // runs.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
