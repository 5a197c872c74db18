/*
 * Sets up the conjugated-verb popup user control and renders it. FrameworkInitialize adds one
 * skinned panel, stores it in pnlSubActivity and registers RenderContent. RenderContent then
 * writes a conjugatePopUp div, whose id is the ClientID, around that panel.
 */
namespace ASP {
    using System.Web.UI;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbactivitycontrol_ascx 的派生類別。
    ///</summary>
    public class objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.ConjugatedVerbActivityControl {
        
        public objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbactivitycontrol_ascx() {
            // Links this instance to its .ascx file by an application-relative path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbActivityControl.ascx";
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
                // The explicit cast fails if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            global::System.Web.UI.WebControls.Panel subActivityPanel = new global::System.Web.UI.WebControls.Panel();
            this.pnlSubActivity = subActivityPanel;
            // The skin is applied before the ID is set and before the panel joins the tree.
            subActivityPanel.ApplyStyleSheetSkin(this.Page);
            subActivityPanel.ID = "pnlSubActivity";
            ((IParserAccessor)subActivityPanel).AddParsedSubObject(new LiteralControl("\r\n  "));
            this.AddParsedSubObject(subActivityPanel);
            
            // Replaces default child rendering, so RenderContent alone decides where the panel
            // appears.
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderContent));
        }
        
        private void RenderContent(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n<div id=\"");
            writer.Write(this.ClientID);
            writer.Write("\" class=\"conjugatePopUp\">\r\n  ");
            // Index 0 is the panel because it is the only child added, so adding a control earlier
            // would shift it.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>");
        }
    }
}
