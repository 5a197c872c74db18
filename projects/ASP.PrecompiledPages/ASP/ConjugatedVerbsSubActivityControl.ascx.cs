/*
 * Sets up the conjugated-verbs sub-activity user control and renders it. FrameworkInitialize adds
 * one skinned ConjugatedVerbsControls, stores it in tmmConjugatedVerbsControls and registers
 * RenderContent. RenderContent wraps that control in a contentArea div whose id is the ClientID.
 */
namespace ASP {
    using System.Web.UI;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbssubactivitycontrol_ascx 的派生類別。
    ///</summary>
    public class objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbssubactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.ConjugatedVerbsSubActivityControl {
        
        public objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbssubactivitycontrol_ascx() {
            // Links this instance to its .ascx file by an application-relative path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsSubActivityControl.ascx";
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
            
            global::Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControls verbsControls = new global::Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControls();
            this.tmmConjugatedVerbsControls = verbsControls;
            // The skin is applied before the ID is set and before the control is added as a child.
            verbsControls.ApplyStyleSheetSkin(this.Page);
            verbsControls.ID = "tmmConjugatedVerbsControls";
            this.AddParsedSubObject(verbsControls);
            
            // Replaces default child rendering, so only RenderContent's markup and the one child
            // are written.
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderContent));
        }
        
        private void RenderContent(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n<div id=\"");
            writer.Write(this.ClientID);
            writer.Write("\" class=\"contentArea\">\r\n");
            // Index 0 is valid because this control is the only child added in
            // FrameworkInitialize.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>\r\n");
        }
    }
}
