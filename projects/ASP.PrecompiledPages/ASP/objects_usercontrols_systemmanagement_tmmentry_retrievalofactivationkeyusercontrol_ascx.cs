/*
 * Builds the child controls of the activation-key retrieval user control and the markup around
 * them. FrameworkInitialize calls __BuildControlTree on the new instance. That method first emits
 * a client script that moves focus out of a full text box. It then adds headings and labels, four
 * licence boxes, an e-mail box, two radio buttons in one group, three buttons, two dialogue
 * controls and a test launcher. Every server control comes from __BuildControl and is stored in
 * its inherited field as it is appended. No render delegate is set, so the children render in the
 * order they are appended.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/SystemManagement/TMMEntry/RetrievalOfActivationKeyUserControl.ascx,
    /// written from the controls the code-behind declares: the licence number in four boxes, the
    /// e-mail address, the choice between level declaration by test or by list (one radio group),
    /// the previous/next/cancel buttons, the two dialogues and the test launcher. The code-behind
    /// wires the button clicks itself.
    /// </summary>
    public class objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx : global::Selvivik.TellMeMore.Web.SystemManagement.RetrievalOfActivationKeyUserControl {
        
        /// <summary>
        /// Static, so every instance of this control shares one flag; the constructor turns it on
        /// the first time and nothing here turns it off.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx() {
            // The path of the .ascx this class stands for, relative to the application root; the
            // two string pieces join into one path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/RetrievalOfActivationKeyUserControl" +
                ".ascx";
            // Only the first instance constructed finds false here; every later instance skips the
            // assignment.
            if ((global::ASP.objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the request's profile through an explicit cast, so a profile object of another
        /// type throws InvalidCastException, while a null profile comes back as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returns the running application object as global_asax; an application of any other type
        /// makes the cast throw.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Shared builder for every server child. The new() constraint lets it create any control
        /// type with a parameterless constructor. The skin is applied first and the ID second, so
        /// whatever a caller sets on the returned control overrides the skin. The control comes
        /// back unattached, and the caller adds it to the tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private T @__BuildControl<T>(string id) where T : System.Web.UI.Control, new() {
            T @__ctrl = new T();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        /// <summary>
        /// Both rbtnByTest and rbtnByList come from here, so they share one group name and the
        /// browser lets only one of them be checked; any further option for this choice has to be
        /// built here too.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlChoice(string id) {
            global::System.Web.UI.WebControls.RadioButton @__ctrl = this.@__BuildControl<global::System.Web.UI.WebControls.RadioButton>(id);
            // Set after __BuildControl has applied the skin, so a skin cannot move the buttons
            // into another group.
            @__ctrl.GroupName = "levelDeclaration";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx @__ctrl) {
            // Each AddParsedSubObject call appends to this control's Controls collection. With no
            // render delegate, that order is the order of the HTML, so the calls below run in page
            // order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // gotoNext is the handler that the code-behind puts on the licence boxes' onkeyup.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<script type=\"text/javascript\">\r\n    // Moves the focus to the next licence box once this one is full.\r\n" +
                    "    function gotoNext(e, nextId)\r\n    {\r\n        var source = e.target || e.srcElement;\r\n" +
                    "        var key = e.keyCode || e.which;\r\n        if (key == 9 || key == 16)\r\n            return;\r\n" +
                    "        if (source.maxLength > 0 && source.value.length >= source.maxLength)\r\n        {\r\n" +
                    "            var next = document.getElementById(nextId);\r\n            if (next && next != source)\r\n" +
                    "            {\r\n                next.focus();\r\n                next.select();\r\n            }\r\n" +
                    "        }\r\n    }\r\n</script>\r\n<h1>"));
            // The title lands inside the <h1> that the script literal opens. Each literal below
            // closes one element and opens the next, so moving a control means moving its
            // surrounding literals with it. The assignment expression puts the same instance in
            // the field and in the tree.
            @__parser.AddParsedSubObject(this.lblPageTitle = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblPageTitle"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1>\r\n<p>"));
            @__parser.AddParsedSubObject(this.lblIntroduction = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblIntroduction"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<h2>"));
            @__parser.AddParsedSubObject(this.lblStep1Title = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblStep1Title"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n<p>"));
            // The four boxes follow one another with a ' - ' literal between each pair. The
            // script's gotoNext ignores the Tab (9) and Shift (16) key codes, so the keyup from
            // tabbing into a full box does not push focus on again.
            @__parser.AddParsedSubObject(this.txtLicence1 = this.@__BuildControl<global::System.Web.UI.WebControls.TextBox>("txtLicence1"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" - "));
            @__parser.AddParsedSubObject(this.txtLicence2 = this.@__BuildControl<global::System.Web.UI.WebControls.TextBox>("txtLicence2"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" - "));
            @__parser.AddParsedSubObject(this.txtLicence3 = this.@__BuildControl<global::System.Web.UI.WebControls.TextBox>("txtLicence3"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" - "));
            @__parser.AddParsedSubObject(this.txtLicence4 = this.@__BuildControl<global::System.Web.UI.WebControls.TextBox>("txtLicence4"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__parser.AddParsedSubObject(this.lnkHelp = this.@__BuildControl<global::System.Web.UI.WebControls.HyperLink>("lnkHelp"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<h2>"));
            @__parser.AddParsedSubObject(this.lblStep2Title = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblStep2Title"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n<p>"));
            @__parser.AddParsedSubObject(this.txtEmailAddress = this.@__BuildControl<global::System.Web.UI.WebControls.TextBox>("txtEmailAddress"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<h2>"));
            @__parser.AddParsedSubObject(this.lblStep3Title = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblStep3Title"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n<p>"));
            // Each option renders as radio button, label, line break and detail label, in its own
            // paragraph.
            @__parser.AddParsedSubObject(this.rbtnByTest = this.@__BuildControlChoice("rbtnByTest"));
            @__parser.AddParsedSubObject(this.lblChoice1 = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblChoice1"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<br />\r\n    "));
            @__parser.AddParsedSubObject(this.lblChoice1Detail = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblChoice1Detail"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<p>"));
            @__parser.AddParsedSubObject(this.rbtnByList = this.@__BuildControlChoice("rbtnByList"));
            @__parser.AddParsedSubObject(this.lblChoice2 = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblChoice2"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<br />\r\n    "));
            @__parser.AddParsedSubObject(this.lblChoice2Detail = this.@__BuildControl<global::System.Web.UI.WebControls.Label>("lblChoice2Detail"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<div class=\"buttonList\">\r\n    "));
            // The previous, next and cancel buttons share the buttonList div and get only the skin
            // and an ID here.
            @__parser.AddParsedSubObject(this.btnPrevious = this.@__BuildControl<global::Selvivik.Web.WebControls.SelvivikButton>("btnPrevious"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__parser.AddParsedSubObject(this.btnNext = this.@__BuildControl<global::Selvivik.Web.WebControls.SelvivikButton>("btnNext"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__parser.AddParsedSubObject(this.btnCancel = this.@__BuildControl<global::Selvivik.Web.WebControls.SelvivikButton>("btnCancel"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</div>\r\n"));
            // The two dialogues have the same type and differ only by ID, so code picks one by its
            // field. They and the test launcher follow the button div, each with a line-break
            // literal after it.
            @__parser.AddParsedSubObject(this.infoDialogue = this.@__BuildControl<global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl>("infoDialogue"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(this.errorMessageDialogue = this.@__BuildControl<global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl>("errorMessageDialogue"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(this.testLauncher = this.@__BuildControl<global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher>("testLauncher"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base runs first, and then the tree is built; the inherited fields stay null
            // until __BuildControlTree has run.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
