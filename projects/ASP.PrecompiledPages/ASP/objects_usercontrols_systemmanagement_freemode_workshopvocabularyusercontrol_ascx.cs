/*
 * Builds the fixed control tree of the vocabulary workshop user control from its markup and
 * connects it to the base class. The layout follows the speaking control above, with one addition:
 * a popup menu placed after the activity groups inside the vocabulary div. FrameworkInitialize
 * starts the chain, the tree builder adds the upContainer panel, and that panel's builder calls
 * one builder per child in render order, with literal HTML in between. Each builder assigns its
 * control to a base class field, which is how the base class finds the title label, the categories
 * panel, the activity groups and the menu.
 */
namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class objects_usercontrols_systemmanagement_freemode_workshopvocabularyusercontrol_ascx : global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopVocabularyUserControl {
        
        private static bool @__initialized;

        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_freemode_workshopvocabularyusercontrol_ascx() {
            // Records the virtual path of the .ascx markup this class represents; ASP.NET resolves
            // app-relative (~) URLs for this control against it.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/FreeMode/WorkshopVocabularyUserControl.a" +
                "scx";
            if ((global::ASP.objects_usercontrols_systemmanagement_freemode_workshopvocabularyusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_freemode_workshopvocabularyusercontrol_ascx.@__initialized = true;
            }
        }
        
        #region Strongly Typed Pages
        /// <summary>
        /// Casts the request's profile to DefaultProfile; this throws InvalidCastException if
        /// another profile type is configured, and it needs a live HttpContext.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Exposes the current HttpApplication as global_asax; the cast throws if the running
        /// application object is of a different class.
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
            // The removal runs on a new panel and finds nothing, so the addition that follows
            // leaves exactly one subscription.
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
        private Selvivik.Web.WebControls.PopupMenu @__BuildControlpopupMenu() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.popupMenu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "popupMenu";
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
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n   \r\n        <div class=\"learning\">\r\n            <div class=\"freeMode\">\r\n          " +
                "      "));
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
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            // The popup menu is added last inside the vocabulary div, so it renders after the
            // activity groups and before the closing tags.
            Selvivik.Web.WebControls.PopupMenu @__ctrl5 = this.@__BuildControlpopupMenu();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Closes the vocabulary, freeMode and learning divs opened earlier; any change to the
            // fragments above must keep these tags balanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    \r\n"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(objects_usercontrols_systemmanagement_freemode_workshopvocabularyusercontrol_ascx @__ctrl) {
            System.Web.UI.WebControls.Panel @__ctrl6 = this.@__BuildControlupContainer();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
