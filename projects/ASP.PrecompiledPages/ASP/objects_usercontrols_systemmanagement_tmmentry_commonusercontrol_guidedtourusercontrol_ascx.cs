/*
 * Builds the guided-tour box: an outer panel that holds a header panel with a title label and a
 * content panel with a label and an embedded movie object. The two inner panels do not render
 * their children the normal way. Each one gets a render delegate that writes the surrounding
 * markup itself and renders its label as child zero, reading TitleCssClass, ControlWidth,
 * ControlHeight and GuidedTourSource from the base class at render time. FrameworkInitialize
 * builds the tree after the base setup, and each builder stores its control in a base-class field
 * before returning it.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/SystemManagement/TMMEntry/CommonUserControl/GuidedTourUserControl.ascx
    /// (markup: Selvivik.TellMeMore.Web/SystemManagement/guidedtourusercontrol.ascx): a title panel and a content
    /// panel holding the guided tour's Flash movie, sized and sourced from the code-behind's properties.
    /// </summary>
    public class objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx : global::Selvivik.TellMeMore.Web.SystemManagement.GuidedTourUserControl {
        
        /// <summary>
        /// Static flag shared by all instances; the first constructor call sets it to true.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/CommonUserControl/GuidedTourUserCon" +
                "trol.ascx";
            if ((global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx.@__initialized = true;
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
        /// Direct cast; an application instance that is not a global_asax throws.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblGuidedModeTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblGuidedModeTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblGuidedModeTitle";
            // Text is set after the skin, so it replaces any text the skin supplies.
            @__ctrl.Text = "";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlHeader() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlHeader = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // After the ID, class=caption goes into the panel's attribute collection and is
            // rendered on its outer tag.
            @__ctrl.ID = "pnlHeader";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "caption");
            // The label is the panel's only child, which is what lets the render delegate find it
            // at Controls[0].
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblGuidedModeTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // With a render delegate set, the panel calls __RenderpnlHeader in place of rendering
            // its children, so the label appears only where that method renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderpnlHeader));
            return @__ctrl;
        }
        
        /// <summary>
        /// Called with the header panel as parameterContainer. It writes an h5 whose class is
        /// TitleCssClass, read at render time and inserted verbatim into the attribute, and places
        /// the label's HTML inside it.
        /// </summary>
        private void @__RenderpnlHeader(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <h5 class=\"");
            @__w.Write(TitleCssClass);
            @__w.Write("\">\r\n            ");
            // Index 0 is correct only because the builder adds a single child; adding another
            // control ahead of the label would render the wrong one here.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</h5>            \r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblGuidedTour() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblGuidedTour = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblGuidedTour";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlContent";
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblGuidedTour();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Same delegate approach as the header: the label and all the movie markup are written
            // by __RenderpnlContent.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderpnlContent));
            return @__ctrl;
        }
        
        /// <summary>
        /// The label renders inside a dd, followed by an object element with an embed fallback.
        /// Width, height and source are each written twice, once for each element, so they must be
        /// kept in step.
        /// </summary>
        private void @__RenderpnlContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <dl class=\"videoArea\">\r\n            <dd>\r\n                ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n            </dd>\r\n            <div>\r\n                <object width=\"");
            @__w.Write(ControlWidth);
            @__w.Write("\" height=\"");
            @__w.Write(ControlHeight);
            @__w.Write("\" classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,0,0\">\r\n" +
                "                    <param name=\"movie\" value=\"");
            // GuidedTourSource goes into the movie param here and into the embed's src below, and
            // both read the same property at render time.
            @__w.Write(GuidedTourSource);
            @__w.Write("\" />\r\n                    <param name=\"wmode\" value=\"transparent\">\r\n                    <param name=\"quality\" value=\"high\" />\r\n" +
                "                    <param name=\"allowFullScreen\" value=\"true\" />\r\n                    <embed src=\"");
            @__w.Write(GuidedTourSource);
            @__w.Write("\" width=\"");
            @__w.Write(ControlWidth);
            @__w.Write("\" height=\"");
            @__w.Write(ControlHeight);
            @__w.Write("\" quality=\"high\"  type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" wmode=\"transparent\" allowFullScreen=\"true\" />\r\n" +
                "                </object>\r\n            </div>\r\n        </dl>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlGuideTour() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlGuideTour = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlGuideTour";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The outer panel has no delegate, unlike the inner panels, so its literals and
            // children render in the order they were added.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__parser.AddParsedSubObject(this.@__BuildControlpnlHeader());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__parser.AddParsedSubObject(this.@__BuildControlpnlContent());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The outer panel is fully built, including its inner panels and their delegates,
            // before it joins the tree.
            global::System.Web.UI.WebControls.Panel @__ctrl1 = this.@__BuildControlpnlGuideTour();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree is built; the panel and label fields are null
            // until this runs.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
