/*
 * Builds a user control's child controls, lays them out in fixed HTML markup, and adds a client
 * script that looks up an export button. FrameworkInitialize runs the tree builder, which creates
 * four child controls in a set order and attaches a render delegate. That delegate reaches each
 * child by its index in Controls, so the order in which children are added and the indexes used in
 * rendering must match. A separate factory class offers static methods that return new control
 * instances as plain objects.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The class isn't partial and declares none of the fields it assigns (tootipControl, lblTitle,
    /// lessonSummaryView, lessonOverview), so those members come from SequenceUserControl or one of
    /// its bases.
    /// </summary>
    public class objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx : SequenceUserControl
    {

        /// <summary>
        /// This is a direct cast, so it throws InvalidCastException if Context.Profile is some
        /// other type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// This is also a direct cast: it fails if the running application object isn't
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The new control is stored in its field before it is returned, so code that uses
        /// tootipControl sees the same instance that is added to the tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private TooltipControl @__BuildControltootipControl()
        {
            TooltipControl @__ctrl;
            @__ctrl = new TooltipControl();
            this.tootipControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipControl";
            return @__ctrl;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Label @__BuildControllblTitle()
        {
            Label @__ctrl;
            @__ctrl = new Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private LessonSummaryControl @__BuildControllessonSummaryView()
        {
            LessonSummaryControl @__ctrl;
            @__ctrl = new LessonSummaryControl();
            this.lessonSummaryView = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lessonSummaryView";
            return @__ctrl;
        }
        /// <summary>
        /// CssClass is set after the stylesheet skin is applied, so "tablist" replaces any CssClass
        /// the skin supplies.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private LessonOverviewPanel @__BuildControllessonOverview()
        {
            LessonOverviewPanel @__ctrl;
            @__ctrl = new LessonOverviewPanel();
            this.lessonOverview = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lessonOverview";
            @__ctrl.CssClass = "tablist";
            return @__ctrl;
        }
        /// <summary>
        /// The add order fixes the child indexes: tooltip is 0, title label is 1, summary is 2 and
        /// overview is 3. __Render__control1 depends on exactly these positions.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx @__ctrl)
        {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1;
            @__ctrl1 = this.@__BuildControltootipControl();
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::Selvivik.TellMeMore.WebControls.LessonSummaryControl @__ctrl3;
            @__ctrl3 = this.@__BuildControllessonSummaryView();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.TellMeMore.WebControls.LessonOverviewPanel @__ctrl4;
            @__ctrl4 = this.@__BuildControllessonOverview();
            @__parser.AddParsedSubObject(@__ctrl4);
            // After this call, the control renders through the delegate rather than by rendering
            // its children one after another.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// This writes a wrapper div whose id is ClientID. For example, child 1 (the title label)
        /// ends up inside the h2 with class "activity". The script then stops early if that div or
        /// the export button can't be found on the client.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n<div id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("\">\r\n    ");
            parameterContainer.Controls[0].RenderControl(@__w); 
            @__w.Write("\r\n    <div class=\"level\">\r\n        <h2 class=\"activity\">");
            parameterContainer.Controls[1].RenderControl(@__w); 
            @__w.Write("</h2>\r\n    </div>\r\n    <div class=\"learningPath\">\r\n        <div class=\"contentAr" +
                "ea\" id=\"_contentArea\">\r\n            <div class=\"launch entrance\">");
            parameterContainer.Controls[2].RenderControl(@__w); 
            @__w.Write("</div>\r\n            ");
            parameterContainer.Controls[3].RenderControl(@__w); 
            @__w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\" id=\"spt_gu" +
                "idedMode_sequenceUserControl\" defer>\r\n    addPageLoad(\"spt_guidedMode_se" +
                "quenceUserControl\", function()\r\n    {        \r\n        if (!$get(\"");
            @__w.Write(this.ClientID);
            @__w.Write("\"))\r\n            return;\r\n\r\n        var exportButtonId = \"");
            // At render time lessonOverview.ExportButton must be non-null, or this line throws a
            // NullReferenceException.
            @__w.Write(this.lessonOverview.ExportButton.ClientID);
            @__w.Write("\";\r\n        var exportButton = $get(exportButtonId);\r\n        if (!exportButton)\r\n" +
                    "            return;\r\n    });\r\n</script>\r\n");
        }
        
        /// <summary>
        /// The base method runs first, and then the children are built, so they exist before the
        /// later page lifecycle stages.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
        
        /// <summary>
        /// This flag is shared by all instances. The constructor sets it to true the first time one
        /// is created.
        /// </summary>
        private static bool @__initialized = false;
        
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx()
        {
            // The app-relative path lets the control resolve "~" URLs against its own .ascx
            // location.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/MyTraining/SequenceUserControl.ascx" +
                "";
            if ((objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx.@__initialized == false))
            {
                objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx.@__initialized = true;
            }
        }
    }
}

namespace __ASP
{
    /// <summary>
    /// The private constructor prevents instances, so the class is reached only through its static
    /// creation methods, each of which returns a new control.
    /// </summary>
    internal class FastObjectFactory_app_web_bci5r6yg
    {
        private FastObjectFactory_app_web_bci5r6yg()
        {
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_mytraining_sequenceusercontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx();
        }
    }
}
