/*
 * Sets up the conjugated-verbs activity screen and renders it. FrameworkInitialize adds seven
 * children in a fixed order: a tooltip, a title label, a toolbar, an instruction label, a screen
 * helper, activity information and a panel. RenderContent then reaches each child by its index in
 * that order. Inserting, removing or reordering a child in FrameworkInitialize means changing
 * every later index in RenderContent to match.
 */
namespace ASP {
    using System.Web.UI;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsactivitycontrol_ascx 的派生類別。
    ///</summary>
    public class objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.ConjugatedVerbsActivityControl {
        
        public objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsactivitycontrol_ascx() {
            // Links this instance to its .ascx file by an application-relative path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsActivityControl.ascx";
        }
        
        /// <summary>
        ///profile 屬性。
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws InvalidCastException if the context holds a profile of
                // another type.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///applicationInstance 屬性。
        ///</summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            // Child 0 is rendered first, just inside the outer conjugate div.
            this.tootipOnButton = this.AddSkinnedControl(new global::Selvivik.TellMeMore.WebControls.TooltipControl(), "tootipOnButton");
            this.lblTitle = this.AddSkinnedControl(new global::System.Web.UI.WebControls.Label(), "lblTitle");
            
            // The toolbar is a nested user control. It is set up with InitializeAsUserControl
            // against the page, not through AddSkinnedControl.
            global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx toolbar = new global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = toolbar;
            toolbar.InitializeAsUserControl(this.Page);
            toolbar.ID = "tmmToolbar";
            // The toolbar gets a button collection with one entry, the Help button type.
            toolbar.Buttons = new global::Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(
                new global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[] { global::Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help });
            // The toolbar becomes child 2, rendered right after the title heading.
            this.AddParsedSubObject(toolbar);
            
            // Child 3 is placed inside the h2 of the instructionArea div. The screen helper, child
            // 4, follows it in that same div.
            this.lblInstructions = this.AddSkinnedControl(new global::System.Web.UI.WebControls.Label(), "lblInstructions");
            this.screenHelper = this.AddSkinnedControl(new global::Selvivik.TellMeMore.WebControls.ScreenHelperControl(), "screenHelper");
            // Child 5 is rendered after the instruction div closes but still inside the
            // learningTop div.
            this.activityInformation = this.AddSkinnedControl(new global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation(), "activityInformation");
            
            // The panel is child 6. It is rendered last, between the ConjugatedVerbs HTML
            // comments, and starts holding only a whitespace literal.
            global::System.Web.UI.WebControls.Panel subActivityPanel = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = subActivityPanel;
            subActivityPanel.ApplyStyleSheetSkin(this.Page);
            subActivityPanel.ID = "pnlSubActivity";
            ((IParserAccessor)subActivityPanel).AddParsedSubObject(new LiteralControl("\r\n                "));
            this.AddParsedSubObject(subActivityPanel);
            
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderContent));
        }
        
        /// <summary>
        /// Applies the page skin, sets the ID and adds the control as the next child, in that
        /// order. It returns the same instance typed as T, so the caller can store it in a field in
        /// one statement.
        /// </summary>
        private T AddSkinnedControl<T>(T control, string id) where T : Control {
            control.ApplyStyleSheetSkin(this.Page);
            control.ID = id;
            this.AddParsedSubObject(control);
            return control;
        }
        
        /// <summary>
        /// Writes the screen layout and puts each child in its slot. Child 1 goes in the activity
        /// h2 and child 2 follows it. Children 3 and 4 sit in the instruction block and child 5
        /// comes after it. Child 6, the panel, is placed after the learningTop div.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n\r\n<div id=\"");
            writer.Write(this.ClientID);
            writer.Write("\" class=\"conjugate\">\r\n");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n <div class=\"learningTop\"> \r\n        <h2 class=\"activity\">");
            container.Controls[1].RenderControl(writer);
            writer.Write("</h2>\r\n");
            container.Controls[2].RenderControl(writer);
            writer.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n          <h2>");
            container.Controls[3].RenderControl(writer);
            writer.Write("</h2>");
            container.Controls[4].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        ");
            container.Controls[5].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        \r\n          <!-- ConjugatedVerbs start -->\r\n                ");
            container.Controls[6].RenderControl(writer);
            writer.Write("\r\n    <!-- ConjugatedVerbs end -->   \r\n</div>\r\n\r\n");
        }
    }
}
