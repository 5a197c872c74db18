/*
 * Builds the server-side control tree and the HTML layout of a word-order exercise user control
 * that derives from WordOrderWithoutRecoSubActivityControl. FrameworkInitialize calls
 * __BuildControlTree, which calls one builder method per top-level control, and the panel builders
 * call the builders of the controls nested inside them. Each builder stores its new control in an
 * inherited member so the rest of the class can reach it by name, and sets the IDs that other
 * controls refer to by string. The static markup is not added as literal children at the top
 * level. Instead __Render__control1 writes it and renders the five top-level children by index, so
 * the order in which __BuildControlTree adds them is part of the layout.
 */
namespace ASP {
    
    
    /// <summary>
    /// Adds only tree construction and rendering to its base class. The members it assigns, such as
    /// tmmQuestionZone and btnSolution, come from the base class, because this class is not partial
    /// and declares only the __initialized field.
    /// </summary>
    public class objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.WordOrderWithoutRecoSubActivityControl {
        
        /// <summary>
        /// Static, so one value is shared by all instances. The first constructor call sets it to
        /// true, and no code here sets it back.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The DebuggerNonUserCode attribute here and on the builder methods lets a debugger with
        /// Just My Code enabled step over them. The constructor records the control's app-relative
        /// virtual path, which ASP.NET uses to resolve relative URLs inside the control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx() {
            ((global::System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithoutRecoSubActivityControl.ascx";
            // Only the first construction changes anything here; later instances find the flag
            // already true and skip the assignment.
            if ((global::ASP.objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile; the explicit cast throws
        /// InvalidCastException if the configured profile object is of some other type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Exposes the running application object typed as global_asax; as with Profile, the
        /// explicit cast throws InvalidCastException if the instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 1
        /// <summary>
        /// Builds the question zone, a WordOrderPanel with ID tmmQuestionZone that becomes child 0
        /// of the user control. __Render__control1 places it inside the questionArea block.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmQuestionZone() {
			Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
			
			#line 86 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			// The member is assigned before any configuration, so the instance reachable through
			// tmmQuestionZone is the same one that goes into the tree.
			this.tmmQuestionZone = @__ctrl;
			
			#line default
			#line hidden
			// The page's stylesheet theme is applied first, so the properties set after it (ID,
			// IsFirstTimeLoaded, CssClass) take precedence over any values a skin supplies.
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			// tmmUserAnswerZone.SourcePanelId refers to this ID as a plain string, so renaming it
			// means changing that value too.
			@__ctrl.ID = "tmmQuestionZone";
			
			#line 86 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			@__ctrl.IsFirstTimeLoaded = true;
			
			#line default
			#line hidden
			@__ctrl.CssClass = "wordOrderPanel";
			
			#line 88 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds the answer zone. This WordOrderPanel is not a direct child of the user control;
        /// pnlUserAnswer holds it at index 1 of its own Controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmUserAnswerZone() {
			Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
			
			#line 104 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.tmmUserAnswerZone = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "tmmUserAnswerZone";
			
			#line 104 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			// Links this panel to the question zone by ID string rather than by object reference.
			// The string must match the ID set in __BuildControltmmQuestionZone exactly, and a
			// mismatch is not caught at compile time.
			@__ctrl.SourcePanelId = "tmmQuestionZone";
			
			#line default
			#line hidden
			
			#line 104 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			@__ctrl.IsFirstTimeLoaded = true;
			
			#line default
			#line hidden
			@__ctrl.CssClass = "wordOrderPanel";
			
			#line 105 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds pnlUserAnswer, a plain Panel with three children in this order: a whitespace
        /// literal, the answer zone and another whitespace literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlUserAnswer() {
			System.Web.UI.WebControls.Panel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new System.Web.UI.WebControls.Panel();
			
			#line 99 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.pnlUserAnswer = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "pnlUserAnswer";
			
			#line default
			#line hidden
			// Children are added through IParserAccessor, the same route the markup parser uses.
			// Each AddParsedSubObject call appends to the panel's Controls in call order.
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
			
			#line 100 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			// The literals carry the line breaks and indentation from the markup, so the rendered
			// HTML keeps the same whitespace around the nested panel.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
			
			#line default
			#line hidden
			
			#line 101 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			// The nested builder runs here, so tmmUserAnswerZone is assigned while pnlUserAnswer
			// is still being built, before the panel is returned to __BuildControlTree.
			global::Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __ctrl1 = this.__BuildControltmmUserAnswerZone();
			
			#line 101 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			__parser.AddParsedSubObject(__ctrl1);
			
			#line 101 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
			
			#line 102 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds the correct-answer zone. It is configured like the question zone but has no
        /// SourcePanelId, and it is nested inside pnlCorrectAnswer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmCorrectAnswerZone() {
			Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
			
			#line 92 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.tmmCorrectAnswerZone = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "tmmCorrectAnswerZone";
			
			#line 92 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			@__ctrl.IsFirstTimeLoaded = true;
			
			#line default
			#line hidden
			@__ctrl.CssClass = "wordOrderPanel";
			
			#line 94 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds pnlCorrectAnswer, which wraps the correct-answer zone between two whitespace
        /// literals in the same way that pnlUserAnswer wraps the answer zone.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlCorrectAnswer() {
			System.Web.UI.WebControls.Panel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new System.Web.UI.WebControls.Panel();
			
			#line 110 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.pnlCorrectAnswer = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			// Besides its ID, the panel gets an inline style attribute of visibility: hidden. CSS
			// visibility hides the panel but keeps its layout space. Unlike Visible = false, the
			// panel and its children are still written to the HTML, where client script could
			// reveal them.
			@__ctrl.ID = "pnlCorrectAnswer";
			
			#line default
			#line hidden
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility: hidden");
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
			
			#line 111 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
			
			#line default
			#line hidden
			
			#line 112 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			global::Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __ctrl1 = this.__BuildControltmmCorrectAnswerZone();
			
			#line 112 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			__parser.AddParsedSubObject(__ctrl1);
			
			#line 112 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
			
			#line 113 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds btnSolution, which starts with an inline visibility: hidden style; it is sent to
        /// the browser but not shown.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
			Selvivik.Web.WebControls.SelvivikButton @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
			
			#line 117 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.btnSolution = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "btnSolution";
			
			#line 118 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility: hidden");
			
			#line 119 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds btnCorrection. Apart from its ID and member it is set up like btnSolution,
        /// including the hidden inline style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCorrection() {
			Selvivik.Web.WebControls.SelvivikButton @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
			
			#line 121 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.btnCorrection = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "btnCorrection";
			
			#line 122 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "visibility: hidden");
			
			#line 123 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds pnlCorrectionButton with five children in this order: a literal that opens a div
        /// of class buttonList, btnSolution, a whitespace literal, btnCorrection, and a literal
        /// that closes the div. This wraps both buttons in that div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlCorrectionButton() {
			System.Web.UI.WebControls.Panel @__ctrl;
			#line default
			#line hidden
			@__ctrl = new System.Web.UI.WebControls.Panel();
			
			#line 125 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.pnlCorrectionButton = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "pnlCorrectionButton";
			
			#line default
			#line hidden
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
			
			#line 126 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			// The opening tag of the buttonList div lives in this literal and its closing tag in
			// the last one. Removing or reordering either of them leaves the HTML unbalanced.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"buttonList\">\r\n                    "));
			
			#line default
			#line hidden
			
			#line 128 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			// The button builders run in this order, so btnSolution is placed before btnCorrection
			// inside the buttonList div.
			global::Selvivik.Web.WebControls.SelvivikButton __ctrl1 = this.__BuildControlbtnSolution();
			
			#line 128 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			__parser.AddParsedSubObject(__ctrl1);
			
			#line 128 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
			
			#line 129 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			global::Selvivik.Web.WebControls.SelvivikButton __ctrl2 = this.__BuildControlbtnCorrection();
			
			#line 129 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			__parser.AddParsedSubObject(__ctrl2);
			
			#line 129 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            "));
			
			#line default
			#line hidden
			
			#line 131 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Builds the drag-and-drop extender, the fifth top-level child, which __Render__control1
        /// writes after the outer contentArea div has closed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.DragAndDropExtender __BuildControltmmDragAndDropExtender() {
			Selvivik.Web.WebControls.DragAndDropExtender @__ctrl;
			#line default
			#line hidden
			@__ctrl = new Selvivik.Web.WebControls.DragAndDropExtender();
			
			#line 133 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			this.tmmDragAndDropExtender = @__ctrl;
			
			#line default
			#line hidden
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "tmmDragAndDropExtender";
			
			#line 134 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			// Points the extender at pnlCorrectionButton by ID string, so this value has to change
			// if that panel's ID changes.
			@__ctrl.TargetControlID = "pnlCorrectionButton";
			
			#line 135 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			@__ctrl.ShouldValidArea = false;
			
			#line 136 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
			
			#line default
			#line hidden
			return @__ctrl;
        }
        
        #line 1
        /// <summary>
        /// Fills the user control's Controls in a fixed order, which gives these indexes: 0
        /// tmmQuestionZone, 1 pnlUserAnswer, 2 pnlCorrectAnswer, 3 pnlCorrectionButton, 4
        /// tmmDragAndDropExtender. __Render__control1 reads the children by these indexes, so any
        /// child added, removed or moved here must be matched there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx __ctrl) {
            
			#line 86 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __ctrl0;
            __ctrl0 = this.__BuildControltmmQuestionZone();
            // All five adds go through the parser accessor of the control passed in.
            // FrameworkInitialize passes this, so the children land in this control's own
            // Controls.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl0);
            System.Web.UI.WebControls.Panel __ctrl1;
            
			#line 99 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            __ctrl1 = this.__BuildControlpnlUserAnswer();
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Panel __ctrl2;
            
			#line 110 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            __ctrl2 = this.__BuildControlpnlCorrectAnswer();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.Panel __ctrl3;
            
			#line 125 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            __ctrl3 = this.__BuildControlpnlCorrectionButton();
            __parser.AddParsedSubObject(__ctrl3);
            Selvivik.Web.WebControls.DragAndDropExtender __ctrl4;
            
			#line 133 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            __ctrl4 = this.__BuildControltmmDragAndDropExtender();
            __parser.AddParsedSubObject(__ctrl4);
            
			#line 140 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
            
			#line default
			#line hidden
            // With this delegate set, ASP.NET calls __Render__control1 to render the control
            // instead of writing the children one after another. That is how the static div markup
            // ends up between them.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        #pragma warning disable 1591
        
        #line 140 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
        /// <summary>
        /// Writes the static layout and renders each top-level child at its place.
        /// parameterContainer is the control the delegate was set on, here this instance, so
        /// Controls[0] to Controls[4] are the children added by __BuildControlTree. If fewer than
        /// five children are present, an index throws ArgumentOutOfRangeException.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"");
            
            #line default
            #line hidden
            
            #line 141 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             // The outer div takes the control's ClientID, so client script can find the block by
             // the same id that ASP.NET assigns to this control.
             __w.Write(this.ClientID);
            
            #line default
            #line hidden
            __w.Write("\"  class=\"contentArea\">\r\n    <div class=\"mainWithoutReco\">\r\n      <div class" +
                    "=\"questionArea\">\r\n        <div class=\"buttonWrap\">\r\n            ");
            
            #line 145 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             parameterContainer.Controls[0].RenderControl(__w); 
            
            #line default
            #line hidden
            // The directiveSymbolArea div is written empty; no server control is rendered into it.
            __w.Write("          \r\n        </div>\r\n      </div>\r\n      <div class=\"directiveSym" +
                    "bolArea\">\r\n      </div>\r\n      <div class=\"answerArea\">\r\n            <div c" +
                    "lass=\"buttonWrap\">\r\n                ");
            
            #line 153 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             // Children 1 and 2 are written into the same buttonWrap div. As a result, the hidden
             // pnlCorrectAnswer follows pnlUserAnswer and keeps its space below it.
             parameterContainer.Controls[1].RenderControl(__w); 
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n                ");
            
            #line 155 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             parameterContainer.Controls[2].RenderControl(__w); 
            
            #line default
            #line hidden
            __w.Write("\r\n            </div>\r\n            ");
            
            #line 157 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             // pnlCorrectionButton is rendered after the buttonWrap div closes, but still inside
             // the answerArea div.
             parameterContainer.Controls[3].RenderControl(__w); 
            
            #line default
            #line hidden
            __w.Write("          \r\n      </div>\r\n    </div>\r\n</div>\r\n\r\n");
            
            #line 161 "C:\TellMeMoreV5WorkingDirectory\BuildExpress\MigrationResult-2009JUN07-1007.LOCAL\src\Objects\UserControls\Learning\Training\WordOrder\WordOrderWithoutRecoSubActivityControl.ascx"
             // The extender is rendered last, outside the contentArea div.
             parameterContainer.Controls[4].RenderControl(__w); 
            
            #line default
            #line hidden
        }
        #pragma warning restore 1591
        
        #line 1
        /// <summary>
        /// Called by ASP.NET while the control is set up. The base call comes first and the tree is
        /// built right after, so the children and the members that point at them exist before the
        /// Init event and every later stage.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            #line default
            #line hidden
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
