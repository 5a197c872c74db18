/*
 * Builds and renders the dialogue expression activity screen, with recognition, as a subclass of
 * DialogueExpressionWithRecoActivityControl. BuildControlTree is called from FrameworkInitialize.
 * It creates eight child controls, assigns each to an inherited field and adds them to Controls in
 * one fixed sequence. RenderContent, set as the render delegate, wraps those children in the
 * dialogue layout by index. Reordering the children without updating the indices renders controls
 * into the wrong HTML slots.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web;

using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web.WebControls;

namespace ASP
{
    /**
    * 
    * @brief This control is the user control used for dialogue expression with recognition activities. 
    */
    public class objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecoactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithRecoActivityControl
    {
        private static bool stringResourceLoaded;

        public objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecoactivitycontrol_ascx()
        {
            // The virtual path of the .ascx becomes the control's base for resolving relative
            // URLs.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithRecoActivityControl.ascx";
            if (!stringResourceLoaded)
            {
                stringResourceLoaded = true;
            }
        }

        /// <summary>
        /// The tree is built right after base initialization, so the inherited control fields are
        /// populated before later page lifecycle stages.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Skins the control from the page's style sheet theme before assigning its ID, and hands
        /// back the same object for chaining into a field assignment.
        /// </summary>
        private T Skinned<T>(T control, string id) where T : Control
        {
            control.ApplyStyleSheetSkin(Page);
            control.ID = id;
            return control;
        }

        /// <summary>
        /// A string argument becomes a LiteralControl, and other objects go to AddParsedSubObject
        /// as they are. Children land in the parent in argument order, and RenderContent depends on
        /// that order.
        /// </summary>
        private static void AddChildren(Control parent, params object[] children)
        {
            IParserAccessor accessor = parent;
            foreach (object child in children)
            {
                string text = child as string;
                accessor.AddParsedSubObject(text != null ? new LiteralControl(text) : child);
            }
        }

        private void BuildControlTree()
        {
            Selvivik.TellMeMore.WebControls.TooltipControl tooltip = Skinned(new Selvivik.TellMeMore.WebControls.TooltipControl(), "tooltipOnButton");
            tooltipOnButton = tooltip;

            Selvivik.Web.WebControls.SelvivikLabel title = Skinned(new Selvivik.Web.WebControls.SelvivikLabel(), "lblTitle");
            lblTitle = title;

            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx toolbar = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            tmmToolbar = toolbar;
            // The toolbar is a nested user control, so it is bound to this page through
            // InitializeAsUserControl instead of Skinned. It gets only the Help and Translation
            // buttons.
            toolbar.InitializeAsUserControl(Page);
            toolbar.ID = "tmmToolbar";
            ((Selvivik.TellMeMore.Web.Learning.Toolbar)toolbar).Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[]
            {
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help,
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Translation
            });

            Selvivik.Web.WebControls.SelvivikLabel message = Skinned(new Selvivik.Web.WebControls.SelvivikLabel(), "lblMsg");
            // Hidden from the start, this label contributes no output to the chronometer div until
            // made visible.
            message.Visible = false;
            lblMsg = message;

            Selvivik.Web.WebControls.SelvivikLabel instruction = Skinned(new Selvivik.Web.WebControls.SelvivikLabel(), "lblInstruction");
            lblInstruction = instruction;

            Selvivik.TellMeMore.WebControls.ScreenHelperControl helper = Skinned(new Selvivik.TellMeMore.WebControls.ScreenHelperControl(), "screenHelper");
            screenHelper = helper;

            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation information = Skinned(new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation(), "activityInformation");
            activityInformation = information;

            System.Web.UI.WebControls.Panel subActivity = Skinned(new System.Web.UI.WebControls.Panel(), "pnlSubActivity");
            // The sub-activity panel starts with just one whitespace literal as content.
            AddChildren(subActivity, "\r\n    ");
            pnlSubActivity = subActivity;

            // Positions fixed here map to RenderContent: tooltip 0, title 1, toolbar 2, message 3,
            // instruction 4, helper 5, information 6, panel 7. Adding a child anywhere but the end
            // shifts every later index.
            AddChildren(this, tooltip, title, toolbar, message, instruction, helper, information, subActivity);
            // With this delegate set, the default rendering of Controls is replaced by
            // RenderContent.
            SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// Because the user control emits no element of its own, ClientID becomes the id of the
        /// dialogue div. Each child is then rendered at its hard-coded index.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            ControlCollection parts = container.Controls;
            writer.Write("\r\n\r\n<div id=\"");
            writer.Write(ClientID);
            writer.Write("\" class=\"dialogue\">\r\n    ");
            parts[0].RenderControl(writer);
            writer.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parts[1].RenderControl(writer);
            writer.Write("\r\n        </h2>\r\n        ");
            // The toolbar follows the title heading directly, ahead of the chronometer div.
            parts[2].RenderControl(writer);
            writer.Write("\r\n        \r\n        <div class=\"chronometer\">\r\n            ");
            parts[3].RenderControl(writer);
            // Unlike the comprehension control, the instruction label is written inside its h2
            // with no surrounding whitespace.
            writer.Write("\r\n        </div>\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>");
            parts[4].RenderControl(writer);
            writer.Write("</h2>\r\n            ");
            // The screen helper is placed inside instructionArea, after the heading.
            parts[5].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        ");
            parts[6].RenderControl(writer);
            writer.Write("\r\n    </div>\r\n\r\n    ");
            // The sub-activity panel renders after learningTop closes, still within the dialogue
            // div.
            parts[7].RenderControl(writer);
            writer.Write("\r\n</div>\r\n");
        }
    }
}
