/*
 * Builds the sub-activity view without recognition. It holds the word list, a hidden solution
 * button, a hidden confirm button and an empty label. The tree builder adds these directly as
 * children 0 to 3, with no update panel around the word list, so every inherited member is set as
 * soon as FrameworkInitialize has run. The render method wraps them in a contentArea div whose id
 * is the ClientID. Both buttons go inside a buttonList div, and the label comes after that list.
 */
namespace ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx : Selvivik.TellMeMore.Web.Learning.MediaWordAssociationWithoutRecoSubActivity {
        /// <summary>
        /// Static flag shared across instances. The first constructor call sets it to true, and it
        /// is not reset here.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx() {
            // Path against which relative URLs and theme lookups for this control are resolved.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationW" +
                "ithoutRecoSubActivity.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx.__initialized = true;
            }
        }
        /// <summary>
        /// Throws if the configured profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Throws if the application object is not the site's global_asax type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist @__BuildControlMediaWordAssociationWordList() {
            Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist();
            this.MediaWordAssociationWordList = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "MediaWordAssociationWordList";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlmbtnSolution() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.mbtnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mbtnSolution";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnConfirm() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnConfirm = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnConfirm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel1() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label1";
            @__ctrl.Text = "";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist @__ctrl1 = this.@__BuildControlMediaWordAssociationWordList();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl2 = this.@__BuildControlmbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl2);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl3 = this.@__BuildControlbtnConfirm();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControlLabel1();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is this control. Indexes 0 to 3 map to word list, solution button,
        /// confirm button and label, in the order added above.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            // The root div's id is the ClientID, so each instance's content area can be found
            // separately.
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"contentArea\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            @__w.Write("\r\n<div class=\"buttonList\">\r\n  <!-- the solution menubutton start-->\r\n                        ");
            parameterContainer.Controls[1].RenderControl(__w);
            @__w.Write(" \r\n                        <!-- the solution menubutton end-->\r\n");
            parameterContainer.Controls[2].RenderControl(__w);
            @__w.Write("\r\n      </div>\r\n      ");
            parameterContainer.Controls[3].RenderControl(__w);
            @__w.Write("\r\n</div>\r\n\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The tree is built after the base initialization, so the children and render delegate
            // exist before later lifecycle stages.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
