/*
 * Builds the activation-key entry control's child tree on top of its code-behind base class.
 * FrameworkInitialize calls __BuildControlTree, which adds fixed markup literals and server
 * controls in the order they render, calling one builder per control just before that control is
 * added. Each builder creates its control, stores it in the base-class field of the same name,
 * applies the page's stylesheet skin, and then sets the ID and any fixed properties. The
 * base-class fields are only assigned while FrameworkInitialize runs, so code-behind can rely on
 * them only after that. The first literal also writes a client-side gotoNext function that moves
 * focus from one full input to another element.
 */
namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.SystemManagement;
    using Selvivik.TellMeMore.WebControls;
    using System.Web.Caching;
    
    
    /// <summary>
    /// User control for activation key input, built on its code-behind class. It shows five key
    /// fields, a help link, validate and cancel buttons, and two dialogues.
    /// </summary>
    public class objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx : Selvivik.TellMeMore.Web.SystemManagement.InputOfTheActivationKeyUserControl {
        
        /// <summary>
        /// Static, so one value is shared by every instance in the app domain; no other member of
        /// this class reads it.
        /// </summary>
        private static bool __initialized;
        

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx() {
            // The path is split across two literals and joined at compile time; it must still
            // match the .ascx location.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/InputOfTheActivationKeyUserControl" +
                ".ascx";
            // Both paths leave the flag true, so this test only decides whether the assignment
            // runs again.
            if ((ASP.objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx.__initialized == false)) {
                ASP.objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast, so it throws if the profile in the context is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Direct cast, so it throws if the application instance is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Called only from __BuildControlTree; calling it a second time would create a new label
        /// and point lblPageTitle away from the one already in the tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblPageTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // Assigned first so the code-behind field and the tree hold the same label.
            this.lblPageTitle = @__ctrl;
            // The skin goes on before the ID and Text, so the values set afterwards win over the
            // skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // FindControl lookups and the rendered client id are derived from this ID, so it has
            // to stay equal to the field name.
            @__ctrl.ID = "lblPageTitle";
            return @__ctrl;
        }

        /// <summary>
        /// No Text is set in this builder, so the introduction renders empty unless something else
        /// assigns it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblIntroduction() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblIntroduction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblIntroduction";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblEnterKey() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblEnterKey = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblEnterKey";
            // Placeholder text that shows unless the code-behind replaces it.
            @__ctrl.Text = "Label";
            return @__ctrl;
        }

        /// <summary>
        /// No MaxLength is set in this builder, and gotoNext only moves on from an input whose
        /// maxLength is above zero.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtActivation1() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // The five boxes hold the five parts of the key. They are created and added in order 1
            // to 5, which is their on-screen order.
            this.txtActivation1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "txtActivation1";
            return @__ctrl;
        }

        /// <summary>
        /// Same steps as txtActivation1; only the field and the ID differ.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtActivation2() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtActivation2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "txtActivation2";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtActivation3() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtActivation3 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "txtActivation3";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtActivation4() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtActivation4 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "txtActivation4";
            return @__ctrl;
        }

        /// <summary>
        /// Last of the five boxes, so no box follows it; gotoNext does nothing when the next
        /// element is missing or is the source itself.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtActivation5() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtActivation5 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "txtActivation5";
            return @__ctrl;
        }

        /// <summary>
        /// Neither NavigateUrl nor Text is given here, so the link's target and caption are not set
        /// by this builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HyperLink __BuildControllnkHelp() {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.lnkHelp = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lnkHelp";
            // CssClass is set after the skin, so "help" always replaces any class the skin gives.
            @__ctrl.CssClass = "help";
            return @__ctrl;
        }

        /// <summary>
        /// No Click handler is attached in this builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnValidate() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            // Both buttons take skin settings from the page before their ID is set.
            this.btnValidate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnValidate";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCancel() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCancel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __BuildControlinfoDialogue() {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            // Separate from errorMessageDialogue so the code-behind can show informational and
            // error messages independently.
            this.infoDialogue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "infoDialogue";
            return @__ctrl;
        }

        /// <summary>
        /// Built and added after infoDialogue, so its markup comes later in the output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __BuildControlerrorMessageDialogue() {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            this.errorMessageDialogue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "errorMessageDialogue";
            return @__ctrl;
        }

        /// <summary>
        /// Adds children to this control through IParserAccessor, alternating literals and controls
        /// in render order. Reordering the calls would move HTML fragments out of the elements
        /// their literals open and close.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx __ctrl) {
            // On a Control, AddParsedSubObject appends the object to Controls, so each call here
            // adds one child at the end.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // gotoNext takes the event from target or srcElement and the key from keyCode or
            // which, and returns at once for key codes 9 and 16 (Tab and Shift). Example: with
            // maxLength 5, the keystroke that brings the value to 5 characters focuses and selects
            // the element whose id is nextId, while a keystroke at 3 characters does nothing.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<script type=\"text/javascript\">\r\n    // Moves the focus to the next key box once this one is full.\r\n" +
                    "    function gotoNext(e, nextId)\r\n    {\r\n        var source = e.target || e.srcElement;\r\n" +
                    "        var key = e.keyCode || e.which;\r\n        if (key == 9 || key == 16)\r\n            return;\r\n" +
                    "        if (source.maxLength > 0 && source.value.length >= source.maxLength)\r\n        {\r\n" +
                    "            var next = document.getElementById(nextId);\r\n            if (next && next != source)\r\n" +
                    "            {\r\n                next.focus();\r\n                next.select();\r\n            }\r\n" +
                    "        }\r\n    }\r\n</script>\r\n<div class=\"learning\">\r\n    <div class=\"TMMentry\">\r\n" +
                    "        <div>\r\n            <h2 class=\"pagetitle\">"));
            // The page title label goes straight inside the h2 opened by the previous literal.
            System.Web.UI.WebControls.Label __ctrl1 = this.__BuildControllblPageTitle();
            @__parser.AddParsedSubObject(__ctrl1);
            // Closes the h2 and opens the instruction paragraph that holds lblIntroduction.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n            <p class=\"instruction\">\r\n                "));
            System.Web.UI.WebControls.Label __ctrl2 = this.__BuildControllblIntroduction();
            @__parser.AddParsedSubObject(__ctrl2);
            // Opens contentArea, outBox and outBoxCenter plus the dl and dt that hold lblEnterKey;
            // outBoxTop is opened and closed inside this same literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n            <div class=\"contentArea\">\r\n            <div class=\"outBox\">\r\n\t\t\t\t<div class=\"outBoxTop\"><b>&nbsp;</b></div>\r\n\t\t\t\t<div class=\"outBoxCenter\">\r\n                <dl class=\"mainContent\">\r\n                    <dt>\r\n                        "));
            System.Web.UI.WebControls.Label __ctrl3 = this.__BuildControllblEnterKey();
            @__parser.AddParsedSubObject(__ctrl3);
            // The five key boxes are placed inside the dd with the id "activationKeyArea", which
            // is fixed markup rather than a server control.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dt>\r\n                    <dd class=\"key\" id=\"activationKeyArea\">\r\n                        "));
            // This user control is a naming container, so the rendered ids of the boxes carry its
            // prefix, and a nextId passed to gotoNext must be the rendered client id rather than
            // the plain ID.
            System.Web.UI.WebControls.TextBox __ctrl4 = this.__BuildControltxtActivation1();
            @__parser.AddParsedSubObject(__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.TextBox __ctrl5 = this.__BuildControltxtActivation2();
            @__parser.AddParsedSubObject(__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.TextBox __ctrl6 = this.__BuildControltxtActivation3();
            @__parser.AddParsedSubObject(__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.TextBox __ctrl7 = this.__BuildControltxtActivation4();
            @__parser.AddParsedSubObject(__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.TextBox __ctrl8 = this.__BuildControltxtActivation5();
            @__parser.AddParsedSubObject(__ctrl8);
            // Whitespace-only literals separate the boxes, so they render with spacing between
            // them.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </dd>\r\n                    <dd class=\"keyInfo\">\r\n                        <div class=\"input5Key\">\r\n                            "));
            // The help link sits in the keyInfo dd, after the dd that holds the key boxes.
            System.Web.UI.WebControls.HyperLink __ctrl9 = this.__BuildControllnkHelp();
            @__parser.AddParsedSubObject(__ctrl9);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </dd>\r\n                </dl>\r\n                <div class=\"buttonArea\">\r\n                    <div class=\"buttonList\">\r\n                        "));
            // Validate is added before cancel, so it renders first in buttonList.
            Selvivik.Web.WebControls.SelvivikButton __ctrl10 = this.__BuildControlbtnValidate();
            @__parser.AddParsedSubObject(__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl11 = this.__BuildControlbtnCancel();
            @__parser.AddParsedSubObject(__ctrl11);
            // Closes the containers opened in the first literal and in the literals before it.
            // Both dialogues follow and render outside that layout.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n                </div>\r\n\t\t\t\t<div class=\"outBoxBot\"><b>&nbsp;</b></div>\r\n\t\t\t</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n"));
            // infoDialogue is added before errorMessageDialogue, so its markup comes first.
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl12 = this.__BuildControlinfoDialogue();
            @__parser.AddParsedSubObject(__ctrl12);
            // Whitespace literal between the two dialogues.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            // Last control added; only the closing div literal follows it.
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl13 = this.__BuildControlerrorMessageDialogue();
            @__parser.AddParsedSubObject(__ctrl13);
            // Closes the last remaining outer div, which was opened in the first literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</div> "));
        }
        
        /// <summary>
        /// After this method returns, each builder has run once and every field set here points to
        /// a control in Controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs before the tree is built.
            base.FrameworkInitialize();
            // The tree is built on this instance itself, so the controls become direct or nested
            // children of this user control.
            this.__BuildControlTree(this);
        }
    }
}
