/*
 * Sets up the single-verb sub-activity user control and renders it. FrameworkInitialize adds one
 * skinned ConjugatedVerbControl, stores it in tmmConjugatedVerbControl and registers
 * RenderContent. RenderContent wraps that control in a plain div whose id is this control's
 * ClientID.
 */
namespace ASP {
    using System.Web.UI;
    
    
    /// <summary>
    ///objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsubactivitycontrol_ascx 的派生類別。
    ///</summary>
    public class objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsubactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.ConjugatedVerbSubActivity {
        
        public objects_usercontrols_learning_training_conjugatedverbs_conjugatedverbsubactivitycontrol_ascx() {
            // Links this instance to its .ascx file by an application-relative path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbSubActivityControl.ascx";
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
            
            global::Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl verbControl = new global::Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl();
            this.tmmConjugatedVerbControl = verbControl;
            // The skin is applied before the ID is assigned and before the control is added as a
            // child.
            verbControl.ApplyStyleSheetSkin(this.Page);
            verbControl.ID = "tmmConjugatedVerbControl";
            this.AddParsedSubObject(verbControl);
            
            // From here on RenderContent, not the default child loop, produces this control's
            // output.
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderContent));
        }
        
        private void RenderContent(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n<div id=\"");
            writer.Write(this.ClientID);
            writer.Write("\">\r\n");
            // The verb control is child 0 as the only parsed child. There is no literal markup
            // beside it in the collection.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>");
        }
    }
}
