/*
 * Builds the control tree of the PDA export user control on its code-behind base class.
 * FrameworkInitialize calls __BuildControlTree, which appends, in order, a popup title holding a
 * localized description, an explanation block with a localized title and text, and a footer with
 * one skinned Stop button and a hidden tips area. None of the builders binds data or wires events,
 * so text and behavior for these controls have to be supplied through the inherited fields.
 */
namespace ASP {
    /// <summary>
    /// "Objects/UserControls/Learning/Training/AudioAndPDAExports/PDA.ascx.cs"
    /// </summary>
    public class objects_usercontrols_learning_training_audioandpdaexports_pda_ascx : Selvivik.TellMeMore.Web.Learning.PDA {
        /// <summary>
        /// Each builder stores the new control in the inherited field before returning it, so the
        /// code-behind base class can reach the same instance the tree renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Localize __BuildControllocDescription() {
            System.Web.UI.WebControls.Localize locDescription = new System.Web.UI.WebControls.Localize();
            this.locDescription = locDescription;
            locDescription.ID = "locDescription";
            return locDescription;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Localize __BuildControllocExplanationTitle() {
            // The explanation title and the explanation text are separate Localize controls, so
            // each can get its own text; both start empty here.
            System.Web.UI.WebControls.Localize locExplanationTitle = new System.Web.UI.WebControls.Localize();
            this.locExplanationTitle = locExplanationTitle;
            locExplanationTitle.ID = "locExplanationTitle";
            return locExplanationTitle;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Localize __BuildControllocExplanationText() {
            // The explanation text goes into a p inside the exports_list anchor, so whatever is
            // assigned to locExplanationText renders inside that link.
            System.Web.UI.WebControls.Localize locExplanationText = new System.Web.UI.WebControls.Localize();
            this.locExplanationText = locExplanationText;
            locExplanationText.ID = "locExplanationText";
            return locExplanationText;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControltmmStop() {
            Selvivik.Web.WebControls.SelvivikButton tmmStop = new Selvivik.Web.WebControls.SelvivikButton();
            this.tmmStop = tmmStop;
            // The skin is applied before the ID is set and before the button joins the tree, so
            // theme settings land first and markup or code-behind values can override them later.
            tmmStop.ApplyStyleSheetSkin(this.Page);
            tmmStop.ID = "tmmStop";
            return tmmStop;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_audioandpdaexports_pda_ascx __ctrl) {
            // Children are appended in document order, so the order of these calls is the order of
            // the rendered HTML; moving one moves its output.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The span with id PDAHeadTitle wraps the description, so anything that targets that
            // id reaches the heading text.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n  <div class=\"tablist\">\r\n    <div class=\"popTit\">\t\r\n\t\t<h1><span class=" +
                        "\"ico\" id=\"PDAHeadTitle\">"));
            System.Web.UI.WebControls.Localize __ctrl1 = this.__BuildControllocDescription();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h1>\r\n    </div>\r\n    <div class=\"popContent\">\r\n        <div class=\"explanation\">\r\n" +
                    "                    <div class=\"title\">"));
            System.Web.UI.WebControls.Localize __ctrl2 = this.__BuildControllocExplanationTitle();
            __parser.AddParsedSubObject(__ctrl2);
            // Here the exports_list id sits on an anchor that wraps the explanation paragraph, not
            // on a list as in the other export controls.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                    <div class=\"textArea\">\r\n                    <a  id=" +
                        "\"exports_list\">\r\n                        <p>"));
            System.Web.UI.WebControls.Localize __ctrl3 = this.__BuildControllocExplanationText();
            __parser.AddParsedSubObject(__ctrl3);
            // The close link has an empty href, which browsers resolve to the current page unless
            // the click is handled by script.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n                    </a>\r\n                    <a class=\"close\" href=\"\">" +
                        "<span>&nbsp;</span></a></div>\r\n        </div> \r\n        <div class=\"fotter\">" +
                        "\r\n            <div class=\"buttonList\" id=\"exports_buttons\">\r\n                "));
            // Stop is the only button in this footer; unlike the other export controls, there is
            // no Export or Cancel here.
            Selvivik.Web.WebControls.SelvivikButton __ctrl4 = this.__BuildControltmmStop();
            __parser.AddParsedSubObject(__ctrl4);
            // The tips area starts hidden with an empty link and appears only when its visibility
            // style is changed.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </div>\r\n" +
                    "            <div class=\"text\" id=\"exports_tips\" style=\"visibility:hidden\"><span>&nbsp;</span><a></a></div>\r\n" +
                    "        </div>\r\n    </div>\r\n  </div>\r\n"));
        }
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile; an InvalidCastException is thrown
                // if Context.Profile is of another type.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to global_asax; an InvalidCastException is
                // thrown if it is of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the tree is built, so the Localize controls and
            // the Stop button exist before Init.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        private static bool @__initialized;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_audioandpdaexports_pda_ascx() {
            // The path ties this instance to its .ascx file for resolving relative URLs.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/AudioAndPDAExports/PDA.ascx";
            // The static flag is set on the first construction and is read only here, so later
            // instances skip the assignment.
            if ((objects_usercontrols_learning_training_audioandpdaexports_pda_ascx.@__initialized == false)) {
                objects_usercontrols_learning_training_audioandpdaexports_pda_ascx.@__initialized = true;
            }
        }
    }
}
