/*
 * Builds a toolbar list inside a div: one place holder holding four pairs, each pair being a
 * button and its arrow wrapped in two li elements. Plain buttons and arrows come from one shared
 * helper that applies the skin before the ID. The translation button has its own builder because
 * it is a different control type. A second helper wraps each button and arrow in a place holder
 * that starts hidden. Every control made here is stored in the matching inherited field, so the
 * base class works on the same instances that render.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx
    /// (markup: Selvivik.TellMeMore.Web/Learning/Toolbar.ascx). plhMain holds one place holder per toolbar
    /// button type; the code-behind shows and reorders them from its Buttons collection.
    /// </summary>
    public class objects_usercontrols_learning_training_common_toolbar_toolbar_ascx : global::Selvivik.TellMeMore.Web.Learning.Toolbar {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_common_toolbar_toolbar_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Shared by every plain button and arrow. The skin is applied before the ID, so anything
        /// set later overrides skin values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControlButton(string id) {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        /// <summary>
        /// The pair starts hidden, so none of its markup, the two li elements included, renders
        /// until Visible becomes true. The button becomes the first li and the arrow the second.
        /// Both must exist before this call because they are added as children here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlButtonPair(string placeHolderId, System.Web.UI.Control button, System.Web.UI.Control arrow) {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            @__ctrl.ID = placeHolderId;
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <li>"));
            @__parser.AddParsedSubObject(button);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n        <li>"));
            @__parser.AddParsedSubObject(arrow);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the shared helper, this builder assigns the tmmTranslation field itself, which is
        /// why its caller ignores the return value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.Learning.TranslationButton @__BuildControltmmTranslation() {
            global::Selvivik.TellMeMore.WebControls.Learning.TranslationButton @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.TranslationButton();
            this.tmmTranslation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmTranslation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlplhMain() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.plhMain = @__ctrl;
            @__ctrl.ID = "plhMain";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // The add order sets the default render order: script, translation, pedagogical tools,
            // then video support. Each visible pair contributes two li elements, so four visible
            // pairs give eight list items.
            this.tmmScript = this.@__BuildControlButton("tmmScript");
            this.tmmScriptArrow = this.@__BuildControlButton("tmmScriptArrow");
            this.plhScript = this.@__BuildControlButtonPair("plhScript", this.tmmScript, this.tmmScriptArrow);
            @__parser.AddParsedSubObject(this.plhScript);
            
            // This call must stay before the pair below, which reads this.tmmTranslation. Moved
            // after it, the pair would receive whatever the field held before.
            this.@__BuildControltmmTranslation();
            this.tmmTranslationArrow = this.@__BuildControlButton("tmmTranslationArrow");
            this.plhTranslation = this.@__BuildControlButtonPair("plhTranslation", this.tmmTranslation, this.tmmTranslationArrow);
            @__parser.AddParsedSubObject(this.plhTranslation);
            
            this.tmmPedagogicalTools = this.@__BuildControlButton("tmmPedagogicalTools");
            this.tmmPedagogicalToolsArrow = this.@__BuildControlButton("tmmPedagogicalToolsArrow");
            this.plhPedagogicalTools = this.@__BuildControlButtonPair("plhPedagogicalTools", this.tmmPedagogicalTools, this.tmmPedagogicalToolsArrow);
            @__parser.AddParsedSubObject(this.plhPedagogicalTools);
            
            this.tmmVideoSupport = this.@__BuildControlButton("tmmVideoSupport");
            this.tmmVideoSupportArrow = this.@__BuildControlButton("tmmVideoSupportArrow");
            this.plhVideoSupport = this.@__BuildControlButtonPair("plhVideoSupport", this.tmmVideoSupport, this.tmmVideoSupportArrow);
            @__parser.AddParsedSubObject(this.plhVideoSupport);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // plhMain renders no tag of its own, so the li elements of the visible pairs become
            // direct children of the ul.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<div class=\"toolPanel\">\r\n  <ul class=\"toolBar\">\r\n    "));
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl1 = this.@__BuildControlplhMain();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  </ul>\r\n</div>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree, once per instance. A second call would add
            // another set of pairs and overwrite every field.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
