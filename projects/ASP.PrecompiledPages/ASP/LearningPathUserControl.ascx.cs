/*
 * Builds a control that shows a tooltip, the learner's level, a lesson summary and a lesson
 * overview panel inside fixed HTML. FrameworkInitialize runs the base setup, then
 * __BuildControlTree, which creates the four children through their own builder methods and adds
 * them to this control in a fixed order. It then registers __Render__control1, which writes the
 * wrapper markup and renders each child by its position. Each builder stores its new control in a
 * base-class field before adding it to the tree, so the code-behind and the rendered tree use the
 * same instances.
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
    /// Same layout as the sequence part, but the heading shows the learner level instead of the
    /// activity title, and no startup script is written.
    /// </summary>
    public class objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx : LearningPathUserControl
    {

        /// <summary>
        /// Casts the request's profile to DefaultProfile. The cast throws if the site uses another
        /// profile type, and it returns null when Context.Profile is null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Casts the running application object to global_asax, so this only works when the site's
        /// application class is that type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The field is set before the skin and ID, so the base class holds the same tooltip
        /// instance that the tree builder later adds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private TooltipControl @__BuildControltootipControl()
        {
            TooltipControl @__ctrl;
            @__ctrl = new TooltipControl();
            this.tootipControl = @__ctrl;
            // The theme skin is applied first, so any property set after it in this method takes
            // precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tootipControl";
            return @__ctrl;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Label @__BuildControllblUserLevel()
        {
            Label @__ctrl;
            @__ctrl = new Label();
            this.lblUserLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblUserLevel";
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
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private LessonOverviewPanel @__BuildControllessonOverview()
        {
            LessonOverviewPanel @__ctrl;
            @__ctrl = new LessonOverviewPanel();
            this.lessonOverview = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lessonOverview";
            // CssClass is set after the skin, so "tablist" replaces any CSS class the skin gives
            // the overview panel.
            @__ctrl.CssClass = "tablist";
            return @__ctrl;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx @__ctrl)
        {
            global::Selvivik.TellMeMore.WebControls.TooltipControl @__ctrl1;
            @__ctrl1 = this.@__BuildControltootipControl();
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblUserLevel();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::Selvivik.TellMeMore.WebControls.LessonSummaryControl @__ctrl3;
            @__ctrl3 = this.@__BuildControllessonSummaryView();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.TellMeMore.WebControls.LessonOverviewPanel @__ctrl4;
            @__ctrl4 = this.@__BuildControllessonOverview();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Once this delegate is set, the control's HTML comes only from __Render__control1. A
            // child added above but not rendered there by index produces no output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n<div id=\"");
            // The outer div's id is the control's ClientID, so each instance gets its own id and
            // client script can find the wrapper.
            @__w.Write(this.ClientID);
            @__w.Write("\">\r\n    ");
            // Positional access: indexes 0 to 3 match the order in which the tree builder adds the
            // tooltip, the level label, the summary and the overview, so both places must change
            // together.
            parameterContainer.Controls[0].RenderControl(@__w); 
            @__w.Write("\r\n    <div class=\"level\">\r\n        <h2 class=\"activity\">");
            // Controls[1] is the level label, written inside the h2 with class "activity", so the
            // learner level appears as the heading.
            parameterContainer.Controls[1].RenderControl(@__w); 
            // Unlike the sequence part, this content area has no _contentArea id and no launch
            // class, so page styles or scripts that target those will not match this part.
            @__w.Write("</h2>\r\n    </div>\r\n    <div class=\"learningPath\">\r\n        <div class=\"contentAr" +
                "ea\">\r\n            <div class=\"entrance\">");
            // Controls[2], the lesson summary, goes in the entrance div. Controls[3], the overview
            // panel, follows it in the same content area.
            parameterContainer.Controls[2].RenderControl(@__w); 
            @__w.Write("</div>\r\n            ");
            parameterContainer.Controls[3].RenderControl(@__w); 
            @__w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The base initialization runs before any children are added, and the tree is built
            // during FrameworkInitialize, before later page-lifecycle stages.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
        
        private static bool @__initialized = false;
        
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx()
        {
            // Setting the virtual path to the .ascx location makes relative URLs resolved by this
            // control use that folder.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/MyTraining/LearningPathUserControl.ascx" +
                "";
            if ((objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx.@__initialized == false))
            {
                objects_usercontrols_learning_training_mytraining_learningpathusercontrol_ascx.@__initialized = true;
            }
        }
    }
}
