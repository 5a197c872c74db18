/*
 * Builds the server-side layout of the grammar practice activity and renders it as HTML. When
 * ASP.NET initializes the control, FrameworkInitialize calls __BuildControlTree. That method
 * creates nine child controls through their builder methods, stores each one in its field, and
 * adds them to this control in a fixed order. The content panel gets its own nested children: two
 * sample labels, the grammar links and the sub-activity panel, wrapped in literal markup. The
 * render delegate then writes the surrounding HTML and renders the top-level children by position,
 * so the build order and the indices used when rendering must stay in step.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///GrammarPracticeActivityControl class.
    ///</summary>
    /// <remarks>
    ///Auto-generated class.
    ///</remarks>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class objects_usercontrols_learning_training_grammarpractice_grammarpracticeactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.GrammarPracticeActivityControl {
        
        /// <summary>
        /// Gives typed access to the request's profile; the cast throws if the configured profile
        /// is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the running application object; the cast requires that object to
        /// be the global_asax class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #region Control Tree
        /// <summary>
        /// Every builder below follows the same steps: create the control, store it in the matching
        /// field so code-behind can reach it, apply the page's theme skin, then set the ID that
        /// also feeds the rendered client ID. The skin is applied before the ID and any other
        /// property set in the builder, so values assigned afterwards take precedence over the
        /// skin.
        /// </summary>
        private global::Selvivik.TellMeMore.WebControls.TooltipControl __BuildControltooltipOnButton() {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.TooltipControl();
            this.tooltipOnButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tooltipOnButton";
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.Label __BuildControllblTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// The toolbar is itself a user control, so it is set up with InitializeAsUserControl
        /// against this page instead of getting a skin, and it receives a button collection built
        /// from the array below.
        /// </summary>
        private global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar() {
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "tmmToolbar";
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl1 = @__ctrl;
            // Only the Prev and Until buttons are requested, in that order, and the whole array is
            // passed to the SelvivikButtonCollection constructor.
            global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] buttons1 = new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] {
                        global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Prev,
                        global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Until};
            ((global::Selvivik.TellMeMore.Web.Learning.Toolbar)(@__ctrl1)).Buttons = new global::Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(buttons1);
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.Label __BuildControllblInstructions() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInstructions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInstructions";
            return @__ctrl;
        }
        
        private global::Selvivik.TellMeMore.WebControls.ScreenHelperControl __BuildControlscreenHelper() {
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl();
            this.screenHelper = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "screenHelper";
            return @__ctrl;
        }
        
        private global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __BuildControlactivityInformation() {
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation();
            this.activityInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "activityInformation";
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.Label __BuildControllblSampleQuestion() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSampleQuestion = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSampleQuestion";
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.Label __BuildControllblSampleSolution() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSampleSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSampleSolution";
            return @__ctrl;
        }
        
        private global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks __BuildControlprimaryGrammarLinks() {
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks();
            this.primaryGrammarLinks = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "primaryGrammarLinks";
            return @__ctrl;
        }
        
        /// <summary>
        /// The sub-activity panel gets no children in this file and is only placed inside
        /// pnlContent; anything shown in it has to be added through the pnlSubActivity field.
        /// </summary>
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSubActivity() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSubActivity";
            return @__ctrl;
        }
        
        /// <summary>
        /// The content panel holds markup and controls as its own children in the order they are
        /// added, so inside the panel's element they render in this sequence: sample question,
        /// sample solution, grammar links, then the sub-activity panel.
        /// </summary>
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlContent";
            // Each AddParsedSubObject call appends the object to the panel's child collection in
            // the same way that parsed markup would be added.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // This literal opens the content, sample, question and paragraph elements so the
            // question label lands inside a paragraph. Later literals close those same elements,
            // so editing one literal needs the matching edit in the others.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div class=\"contentArea\">\r\n        <div class=\"sampleArea\">\r\n            <div " +
                        "class=\"questionArea\">\r\n                <div class=\"questionInner\">\r\n           " +
                        "         <p>\r\n                        "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControllblSampleQuestion();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    </p>\r\n                </div>\r\n            </div>\r\n       " +
                        "     <div class=\"answerArea\">\r\n                <p>\r\n                    "));
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControllblSampleSolution();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Closes the answer paragraph and the answer and sample areas, then opens the
            // container for the primary grammar links.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                </p>\r\n            </div>\r\n        </div>\r\n        <div class=" +
                        "\"primarygrammar\">\r\n            "));
            global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks @__ctrl3 = this.__BuildControlprimaryGrammarLinks();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </div>\r\n        "));
            global::System.Web.UI.WebControls.Panel @__ctrl4 = this.__BuildControlpnlSubActivity();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the contentArea div; the whitespace around it is written to the output as
            // well.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </div>\r\n    "));
            return @__ctrl;
        }
        
        private global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControlSoundPlayerCtrl1() {
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.SoundPlayerCtrl1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SoundPlayerCtrl1";
            return @__ctrl;
        }
        
        private global::Selvivik.Web.WebControls.PopupMenu __BuildControlsecondaryGrammarLink() {
            global::Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.PopupMenu();
            this.secondaryGrammarLink = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "secondaryGrammarLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// The order here fixes each child's index in this control's Controls collection: 0
        /// tooltip, 1 title, 2 toolbar, 3 instructions, 4 screen helper, 5 activity information, 6
        /// content panel, 7 sound player, 8 secondary grammar link. The render method reads
        /// children by these indices, so inserting or moving a child here without updating it
        /// renders the wrong control in each slot.
        /// </summary>
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_grammarpractice_grammarpracticeactivitycontrol_ascx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = (global::System.Web.UI.IParserAccessor)@__ctrl;
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1 = this.__BuildControltooltipOnButton();
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx @__ctrl3 = this.__BuildControltmmToolbar();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.Label @__ctrl4 = this.__BuildControllblInstructions();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::Selvivik.TellMeMore.WebControls.ScreenHelperControl @__ctrl5 = this.__BuildControlscreenHelper();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation @__ctrl6 = this.__BuildControlactivityInformation();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.Panel @__ctrl7 = this.__BuildControlpnlContent();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl8 = this.__BuildControlSoundPlayerCtrl1();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::Selvivik.Web.WebControls.PopupMenu @__ctrl9 = this.__BuildControlsecondaryGrammarLink();
            @__parser.AddParsedSubObject(@__ctrl9);
            // Replaces the default child rendering with __Render__control1, so the children appear
            // only where that method explicitly renders them.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the control's outer HTML and renders each top-level child in its place.
        /// parameterContainer is the control whose children were added in __BuildControlTree, so
        /// Controls[n] is the n-th child added there.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            
            #line 16 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // The outer div takes the control's ClientID, which keeps the id distinct for each
            // instance on the page; markup or script looking up this div must use the ClientID,
            // not the plain ID.
            __w.Write(this.ClientID);
            
            #line default
            #line hidden
            @__w.Write("\" class=\"grammarPractice\">\r\n    ");
            
            #line 17 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 0, the tooltip, is rendered inside the outer div but before the learningTop
            // block.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            
            #line 20 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 1, the title label, is placed inside the activity heading.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </h2>\r\n        ");
            
            #line 22 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 2, the toolbar, follows the heading within learningTop.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n     " +
                    "           ");
            
            #line 24 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 3, the instructions label, sits in the heading of the instructionArea block.
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n            </h2>\r\n            ");
            
            #line 26 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 4, the screen helper, follows the instructions heading inside the same block.
            parameterContainer.Controls[4].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>\r\n        ");
            
            #line 28 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 5, the activity information, is the last child inside learningTop.
            parameterContainer.Controls[5].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>\r\n    ");
            
            #line 30 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 6 renders the whole content panel, including the labels and panels nested in
            // it, because those are the panel's children rather than this control's.
            parameterContainer.Controls[6].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div id=\"SoundContainer\">\r\n        ");
            
            #line 32 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 7, the sound player, is wrapped in the SoundContainer div.
            parameterContainer.Controls[7].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>\r\n</div>\r\n");
            
            #line 35 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeActivityControl.ascx"
            // Index 8, the secondary grammar popup menu, is rendered after the outer div has
            // closed, so it sits outside the grammarPractice element in the output.
            parameterContainer.Controls[8].RenderControl(__w);
            
            #line default
            #line hidden
            
        }
        
        #pragma warning disable 1591
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first and the child tree is built after it, so the children
            // exist before later lifecycle stages such as Init and Load reach them.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        
        #pragma warning restore 1591
        #endregion
        
        
        /// <summary>
        /// Because the flag is static, every instance in the application domain shares it; it is
        /// set on the first construction and stays true.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_grammarpractice_grammarpracticeactivitycontrol_ascx() {
            // Records the control's app-relative path, which ASP.NET uses as the base for
            // resolving relative URLs inside the control.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarPractice/GrammarPracticeActivity" +
                "Control.ascx";
            // Only the first construction finds the flag false; every later one skips the block.
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
