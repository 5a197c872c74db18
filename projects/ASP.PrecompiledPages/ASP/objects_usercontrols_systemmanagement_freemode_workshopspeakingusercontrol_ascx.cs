/*
 * Builds the fixed control tree of the speaking workshop user control from its markup and connects
 * it to the base class. When ASP.NET calls FrameworkInitialize, the tree builder asks the
 * upContainer builder for the outer panel. That builder calls one builder per child control and
 * places each child between literal HTML fragments, so the order of the AddParsedSubObject calls
 * is the render order. Each builder stores its new control in a field of the base class, which
 * lets the base class use the controls once initialization is done.
 */
namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class objects_usercontrols_systemmanagement_freemode_workshopspeakingusercontrol_ascx : global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopSpeakingUserControl {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_freemode_workshopspeakingusercontrol_ascx() {
            // Points the control at its .ascx markup location; ASP.NET resolves app-relative (~)
            // URLs used by this control against this path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/FreeMode/WorkshopSpeakingUserControl.a" +
                "scx";
            if ((global::ASP.objects_usercontrols_systemmanagement_freemode_workshopspeakingusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_freemode_workshopspeakingusercontrol_ascx.@__initialized = true;
            }
        }
        
        #region Strongly Typed Pages
        /// <summary>
        /// Gives typed access to the current request's profile; the cast throws
        /// InvalidCastException if the configured profile is not a DefaultProfile, and Context must
        /// be set, so read it only during a request.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returns the running HttpApplication as the global_asax class; the cast throws if the
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        #endregion
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.TooltipControl @__BuildControltootipControl() {
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tootipControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipControl";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel @__BuildControlCategoriesTopicsPanel1() {
            Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel();
            this.CategoriesTopicsPanel1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "CategoriesTopicsPanel1";
            // Removing the handler before adding it leaves exactly one subscription; on the
            // freshly created panel the removal finds nothing to remove.
            @__ctrl.ItemClick -= new System.EventHandler<Selvivik.TellMeMore.WebControls.Learning.ItemEventArgs>(this.CategoriesTopicsPanel1_ItemClick);
            @__ctrl.ItemClick += new System.EventHandler<Selvivik.TellMeMore.WebControls.Learning.ItemEventArgs>(this.CategoriesTopicsPanel1_ItemClick);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.ActivityGroups @__BuildControlActivityGroups1() {
            Selvivik.TellMeMore.WebControls.Learning.ActivityGroups @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.ActivityGroups();
            this.ActivityGroups1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ActivityGroups1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlupContainer() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.upContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "upContainer";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("UpdateMode", "Conditional");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n        <div class=\"learning\">\r\n            <div class=\"freeMode\">\r\n          " +
                "      "));
            // Each child is created by its builder just before it is added, so its field is
            // already set when it joins the panel.
            Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.@__BuildControltootipControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"vocabulary\">\r\n                    <h2>\r\n    " +
                "                    "));
            System.Web.UI.WebControls.Label @__ctrl2 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </h2>\r\n                    "));
            Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel @__ctrl3 = this.@__BuildControlCategoriesTopicsPanel1();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            Selvivik.TellMeMore.WebControls.Learning.ActivityGroups @__ctrl4 = this.@__BuildControlActivityGroups1();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the three divs opened by the earlier literals; if the fragments above change,
            // these tags must stay balanced with them.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    \r\n"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(objects_usercontrols_systemmanagement_freemode_workshopspeakingusercontrol_ascx @__ctrl) {
            System.Web.UI.WebControls.Panel @__ctrl5 = this.@__BuildControlupContainer();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
