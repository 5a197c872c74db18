/*
 * Lays out the level-activation screen. It shows a page title and an introduction, a level list
 * inside nested outBox and whiteBox frames, a title and description area for a level, a
 * level-select button, three navigation buttons and a test-result tip. After the main layout come
 * a popup menu, two information dialogues and a hidden placeholder div. FrameworkInitialize calls
 * __BuildControlTree, which calls one builder per control in render order and places each control
 * between literal markup fragments. Every builder creates its control, assigns it to the matching
 * base-class field, applies the page skin where one is used and sets the ID. The HTML structure is
 * split across literals, so an opening tag and its closing tag often sit in different strings.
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
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.Web.WebControls;
    using System.Web.Caching;
    using Selvivik.TellMeMore.Web.SystemManagement;
    
    
    /// <summary>
    /// User control for the level list, built on its code-behind class. It renders the markup of
    /// the .ascx at the virtual path set in the constructor.
    /// </summary>
    public class objects_usercontrols_systemmanagement_tmmentry_leveldeclarationneedactivationbytestusercontrol_ascx : Selvivik.TellMeMore.Web.SystemManagement.LevelDeclarationNeedActivationByTestUserControl {
        
        /// <summary>
        /// Static flag shared by all instances; the first constructor call sets it to true and
        /// nothing here resets it.
        /// </summary>
        private static bool __initialized;
        

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_tmmentry_leveldeclarationneedactivationbytestusercontrol_ascx() {
            // This path ties the instance to its .ascx for relative URL resolution, so it must
            // match where the file actually lives.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByTestUserControl.ascx";
            if ((ASP.objects_usercontrols_systemmanagement_tmmentry_leveldeclarationneedactivationbytestusercontrol_ascx.__initialized == false)) {
                ASP.objects_usercontrols_systemmanagement_tmmentry_leveldeclarationneedactivationbytestusercontrol_ascx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast, so it throws InvalidCastException if the profile in the context is
                // not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Direct cast, so it throws if the running application instance is not of type
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblPageTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // The field is assigned before any other setup, so the code-behind sees the same
            // instance that gets added to the tree.
            this.lblPageTitle = @__ctrl;
            // The skin is applied before the properties below, so any value set afterwards
            // overrides the skin's value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // Fixed ID: view state and posted values are matched on it, and the naming container
            // adds it to client IDs as a prefix.
            @__ctrl.ID = "lblPageTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblIntroduction() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblIntroduction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblIntroduction";
            // Built the same way as the page title, with field, skin and ID only, so the
            // introduction text comes from the skin or the base class.
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.LevelListControl __BuildControllevelList() {
            Selvivik.TellMeMore.WebControls.LevelListControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.LevelListControl();
            this.levelList = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "levelList";
            // CssClass is set after the skin, so "levelList" always replaces any class the skin
            // gives.
            @__ctrl.CssClass = "levelList";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblLevelTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblLevelTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblLevelTitle";
            // Starts empty; the selected level's title is filled in at run time.
            @__ctrl.Text = "";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpnlLevelTitleArea() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // A server-side dt element, so the code-behind can reach the whole title area as one
            // control.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("dt");
            this.pnlLevelTitleArea = @__ctrl;
            // The dt gets an ID but, unlike the web controls here, no skin call. It renders as a
            // plain dt tag around its children.
            @__ctrl.ID = "pnlLevelTitleArea";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Opens the whiteBox wrapper. The next literal closes it, so the label sits inside the
            // box and both literals must change together.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <div class=\"whiteBox\">\r\n\t\t\t<div class=\"whiteBoxTop\"><b>&nbsp;</b></div>\r\n\t\t\t<div class=\"whiteBoxCenter\">\r\n\t\t\t<!-- main begin -->\r\n                            "));
            // The label is built while the dt is being built, so lblLevelTitle is assigned after
            // pnlLevelTitleArea.
            System.Web.UI.WebControls.Label __ctrl1 = this.__BuildControllblLevelTitle();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <!-- main end -->\r\n\t\t\t</div>\r\n\t\t\t<div class=\"whiteBoxBot\"><b>&nbsp;</b></div>\r\n\t\t\r\n\t\t</div>\r\n                        "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblLevelDescription() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblLevelDescription = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblLevelDescription";
            // Starts empty; the selected level's description is filled in at run time.
            @__ctrl.Text = "";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnLevelSelect() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            // Each of the four buttons gets only its field, skin and ID here, so its text and look
            // come from the skin or from later code that uses these fields.
            this.btnLevelSelect = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnLevelSelect";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnPrevious() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnPrevious = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnPrevious";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnActiviteLevel() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnActiviteLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnActiviteLevel";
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
        private Selvivik.TellMeMore.WebControls.TestResultTipControl __BuildControltestResultTip() {
            Selvivik.TellMeMore.WebControls.TestResultTipControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.TestResultTipControl();
            // Added after the button area but still inside the TMMentry div.
            this.testResultTip = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "testResultTip";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.PopupMenu __BuildControlmenuLevelSelect() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            // The popup menu is built here but added only after the learning div has closed.
            this.menuLevelSelect = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "menuLevelSelect";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __BuildControlerrorMessageDialogue() {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            // Both dialogues have the same type and differ only in field and ID, so the base class
            // tells them apart through errorMessageDialogue and informationMessageBox.
            this.errorMessageDialogue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "errorMessageDialogue";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __BuildControlinformationMessageBox() {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            this.informationMessageBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "informationMessageBox";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_systemmanagement_tmmentry_leveldeclarationneedactivationbytestusercontrol_ascx __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Opens the learning and TMMentry divs and the h2. The next literal closes the h2
            // around the page title.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div class=\"learning\">\r\n    <div class=\"TMMentry\">\r\n        <h2 class=\"pagetitle\">\r\n            "));
            System.Web.UI.WebControls.Label __ctrl1 = this.__BuildControllblPageTitle();
            @__parser.AddParsedSubObject(__ctrl1);
            // Closes the h2 and opens the instruction paragraph, which is closed right after the
            // introduction label.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n        <p class=\"instruction\">\r\n            "));
            System.Web.UI.WebControls.Label __ctrl2 = this.__BuildControllblIntroduction();
            @__parser.AddParsedSubObject(__ctrl2);
            // Opens contentArea, the outBox frame and, inside it, the whiteBox frame that holds
            // the level list. The outBox is closed only in the literal after btnCancel.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n        <div class=\"contentArea\">\r\n            <div class=\"outBox\">\r\n" +
                    "\t\t\t\t<div class=\"outBoxTop\"><b>&nbsp;</b></div>\r\n\t\t\t\t<div class=\"outBoxCenter\">\r\n" +
                    "            <!-- box main -->\r\n            <div>\r\n                <div class=\"whiteBox\">\r\n" +
                    "\t\t\t<div class=\"whiteBoxTop\"><b>&nbsp;</b></div>\r\n\t\t\t<div class=\"whiteBoxCenter\">\r\n" +
                    "                <!-- main -->\r\n                "));
            Selvivik.TellMeMore.WebControls.LevelListControl __ctrl3 = this.__BuildControllevelList();
            @__parser.AddParsedSubObject(__ctrl3);
            // The closing divs here match tags opened in the literal before the level list.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <!-- main end -->\r\n\t\t\t</div>\r\n\t\t\t<div class=\"whiteBoxBot\"><b>&nbsp;</b></div>\r\n\t\t\t\r\n\t\t\t</div>\r\n                <div class=\"levleInstruction\">\r\n                    <dl>\r\n                        "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4 = this.__BuildControlpnlLevelTitleArea();
            @__parser.AddParsedSubObject(__ctrl4);
            // The dt area sits in a dl opened by the previous literal. The description goes in a
            // dd paragraph that the next literal closes.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <dd>\r\n                            <p>\r\n                                "));
            System.Web.UI.WebControls.Label __ctrl5 = this.__BuildControllblLevelDescription();
            @__parser.AddParsedSubObject(__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n                        </dd>\r\n                        "));
            // btnLevelSelect sits inside the dl after the dd, and the literal after it closes the
            // dl and the levleInstruction div.
            Selvivik.Web.WebControls.SelvivikButton __ctrl6 = this.__BuildControlbtnLevelSelect();
            @__parser.AddParsedSubObject(__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </dl>\r\n                </div>\r\n            </div>\r\n            <div class=\"buttonArea\">\r\n                <ul>\r\n                    <li>\r\n                        "));
            // Each navigation button sits in its own li. The literals between the buttons close
            // one li and open the next, in the order previous, activate, cancel.
            Selvivik.Web.WebControls.SelvivikButton __ctrl7 = this.__BuildControlbtnPrevious();
            @__parser.AddParsedSubObject(__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </li>\r\n                    <li>\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl8 = this.__BuildControlbtnActiviteLevel();
            @__parser.AddParsedSubObject(__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </li>\r\n                    <li>\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl9 = this.__BuildControlbtnCancel();
            @__parser.AddParsedSubObject(__ctrl9);
            // Closes the outer box and the containers opened earlier in this tree.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </li>\r\n                </ul>\r\n            </div>\r\n            <!-- box main end -->\r\n\t\t\t\t</div>\r\n\t\t\t\t<div class=\"outBoxBot\"><b>&nbsp;</b></div>\r\n\t\t\t</div>\r\n        </div>\r\n        "));
            Selvivik.TellMeMore.WebControls.TestResultTipControl __ctrl10 = this.__BuildControltestResultTip();
            @__parser.AddParsedSubObject(__ctrl10);
            // Closes TMMentry and learning, the two divs opened at the very start of the tree.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n</div>\r\n"));
            // The popup menu and both dialogues come after the main learning div, so they render
            // outside that layout.
            Selvivik.Web.WebControls.PopupMenu __ctrl11 = this.__BuildControlmenuLevelSelect();
            @__parser.AddParsedSubObject(__ctrl11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            // The two dialogues follow the popup menu, separated by newline literals, and are the
            // last controls added.
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl12 = this.__BuildControlerrorMessageDialogue();
            @__parser.AddParsedSubObject(__ctrl12);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl13 = this.__BuildControlinformationMessageBox();
            @__parser.AddParsedSubObject(__ctrl13);
            // Hidden element with the id "defaultPosition", left in the page markup after all the
            // dialogues.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div id=\"defaultPosition\" style=\"display:none\"></div>\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, before the tree is built.
            base.FrameworkInitialize();
            // The tree is built only after base initialization; every field used by the base class
            // is null before this call.
            this.__BuildControlTree(this);
        }
    }
}
