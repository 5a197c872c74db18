/*
 * Builds the sub-activity view with recognition. It holds an update panel containing the word list
 * and a hidden solution button, both wrapped in a contentArea div. FrameworkInitialize calls the
 * tree builder, which adds the panel and the button as children 0 and 1. It then installs a render
 * method that writes the surrounding HTML and renders those two children by index. The word list
 * is not built with the tree but inside the panel's content template, so the inherited
 * MediaWordAssociationWordList member stays null until the panel instantiates that template.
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
    
    
    public class objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx : Selvivik.TellMeMore.Web.Learning.MediaWordAssociationWithRecoSubActivity {
        /// <summary>
        /// Static and shared by all instances. It is set to true when the first instance is
        /// constructed and never reset here.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx() {
            // Path used to resolve relative URLs and theme lookups for this control.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationW" +
                "ithRecoSubActivity.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx.__initialized = true;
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
        /// Throws if the running application object is not the site's global_asax type.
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
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "MediaWordAssociationWordList";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist @__ctrl1 = this.@__BuildControlMediaWordAssociationWordList();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlupReco() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.upReco = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "upReco";
            @__ctrl.ChildrenAsTriggers = false;
            @__ctrl.UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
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
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx @__ctrl) {
            System.Web.UI.UpdatePanel @__ctrl1 = this.@__BuildControlupReco();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl2 = this.@__BuildControlmbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes a contentArea div whose id is the ClientID. It renders the update panel first,
        /// then the solution button inside a buttonList div. Swapping the order of the adds above
        /// would swap which control lands in the button list.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"contentArea\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            @__w.Write("\r\n<div class=\"buttonList\">\r\n  <!-- the solution menubutton start-->\r\n                        ");
            parameterContainer.Controls[1].RenderControl(__w);
            @__w.Write(" \r\n                        <!-- the solution menubutton end-->\r\n      </div>\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Builds the tree right after the base initialization, so both children and the render
            // delegate exist before later lifecycle stages run.
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
