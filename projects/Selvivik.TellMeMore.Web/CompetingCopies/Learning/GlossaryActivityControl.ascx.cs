/*
 * Builds the glossary activity's child controls in code and renders them into fixed HTML.
 * FrameworkInitialize runs the base setup, then BuildLayout creates seven controls, stores each in
 * an inherited field, adds them to Controls in a set order and installs RenderLayout as the render
 * delegate. RenderLayout picks the children by position, so the order of the Controls.Add calls
 * and the indices it reads must stay in step.
 */
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.WebControls;
using System.Web.Profile;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Bus;
using Selvivik.TellMeMore.Common.Settings;
using Selvivik.Web.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Stt;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMorePE.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class GlossaryActivityControl : global::Selvivik.TellMeMore.Web.Learning.GlossaryActivityControlBase
    {
        /// <summary>
        /// Virtual path of the toolbar user control; LoadControl resolves it at runtime, so a wrong
        /// path fails only when the layout is built.
        /// </summary>
        private const string ToolbarPath = "~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx";

        protected override void FrameworkInitialize()
        {
            // Base setup runs first, and the children are built straight after it, so they exist
            // before later lifecycle stages read the inherited fields.
            base.FrameworkInitialize();
            BuildLayout();
        }

        /// <summary>
        /// Each child has the page's skin applied, gets its ID and is appended, giving indices 0
        /// tooltip, 1 title, 2 toolbar, 3 instruction, 4 screen helper, 5 activity information, 6
        /// sub-activity panel.
        /// </summary>
        private void BuildLayout()
        {
            TooltipControl tooltip = new TooltipControl();
            tooltipOnButton = tooltip;
            tooltip.ApplyStyleSheetSkin(Page);
            tooltip.ID = "tooltipOnButton";
            Controls.Add(tooltip);

            SelvivikLabel titleLabel = new SelvivikLabel();
            lblActivityTitle = titleLabel;
            titleLabel.ApplyStyleSheetSkin(Page);
            titleLabel.ID = "lblActivityTitle";
            Controls.Add(titleLabel);

            Toolbar toolbar = (Toolbar)LoadControl(ToolbarPath);
            tmmToolbar = toolbar;
            toolbar.ID = "tmmToolbar";
            // Limits the toolbar to a single Help button.
            toolbar.Buttons = new SelvivikButtonCollection(new ToolbarButtonType[] { ToolbarButtonType.Help });
            Controls.Add(toolbar);

            SelvivikLabel instructionLabel = new SelvivikLabel();
            lblInstruction = instructionLabel;
            instructionLabel.ApplyStyleSheetSkin(Page);
            instructionLabel.ID = "lblInstruction";
            Controls.Add(instructionLabel);

            ScreenHelperControl helper = new ScreenHelperControl();
            screenHelper = helper;
            helper.ApplyStyleSheetSkin(Page);
            helper.ID = "screenHelper";
            Controls.Add(helper);

            ActivityInformation information = new ActivityInformation();
            activityInformation = information;
            information.ApplyStyleSheetSkin(Page);
            information.ID = "activityInformation";
            Controls.Add(information);

            Panel subActivityPanel = new Panel();
            pnlSubActivity = subActivityPanel;
            subActivityPanel.ApplyStyleSheetSkin(Page);
            subActivityPanel.ID = "pnlSubActivity";
            Controls.Add(subActivityPanel);

            // Replaces the default child rendering with RenderLayout, which writes each child
            // itself at a fixed position.
            SetRenderMethodDelegate(new RenderMethod(RenderLayout));
        }

        private void RenderLayout(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n\r\n<div id=\"");
            writer.Write(ClientID);
            writer.Write("\" class=\"glossary\">\r\n    ");
            // The tooltip at index 0 is written before the top block; adding a control earlier in
            // BuildLayout would shift every index below.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">");
            container.Controls[1].RenderControl(writer);
            writer.Write("</h2>\r\n        ");
            container.Controls[2].RenderControl(writer);
            writer.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");
            container.Controls[3].RenderControl(writer);
            writer.Write("\r\n            </h2>\r\n            ");
            container.Controls[4].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        ");
            container.Controls[5].RenderControl(writer);
            writer.Write("\r\n    </div>\r\n    ");
            // Index 6, the sub-activity panel, comes after the top block closes, outside
            // learningTop but still inside the outer div.
            container.Controls[6].RenderControl(writer);
            writer.Write("\r\n</div>");
        }
    }
}
