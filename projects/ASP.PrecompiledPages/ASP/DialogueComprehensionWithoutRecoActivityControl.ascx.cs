/*
 * Builds and renders the dialogue comprehension activity screen as a subclass of
 * DialogueComprehensionWithoutRecoActivityControl. FrameworkInitialize runs BuildControlTree,
 * which creates eight child controls, stores each in an inherited field and appends them to
 * Controls in a fixed order. RenderContent is then installed as the render delegate. It writes the
 * surrounding HTML and renders each child by its position in that order. The build order and the
 * hard-coded render indices must therefore change together.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Learning;

using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web;
using Selvivik.Web.WebControls;

namespace ASP
{
    /**
    * 
    * @brief This control is the user control used for dialogue comprehension activities. 
    */
    public class objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecoactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithoutRecoActivityControl
    {
        private static bool stringResourceLoaded;

        public objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecoactivitycontrol_ascx()
        {
            // Setting the app-relative path gives the control its .ascx location. Relative URLs
            // resolved by this control and its children are based on that folder.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithoutRecoActivityControl.ascx";
            if (!stringResourceLoaded)
            {
                stringResourceLoaded = true;
            }
        }

        /// <summary>
        /// The base initialization runs first. The child tree is built here so that the inherited
        /// fields assigned in BuildControlTree are set before later lifecycle stages run.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Applies the page's style sheet theme skin to a new control, then gives it its ID. It
        /// returns the same instance, so a control can be created, skinned and named in one
        /// expression.
        /// </summary>
        private T Skinned<T>(T control, string id) where T : Control
        {
            control.ApplyStyleSheetSkin(Page);
            control.ID = id;
            return control;
        }

        /// <summary>
        /// Adds children through the parser interface in argument order. A string is wrapped in a
        /// LiteralControl, and anything else is passed unchanged, which appends a Control to
        /// parent.Controls. The resulting positions are the indices RenderContent reads.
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
            // The nested toolbar user control is not skinned. Instead it is attached to this page
            // with InitializeAsUserControl before its ID and its Help and Translation buttons are
            // set.
            toolbar.InitializeAsUserControl(Page);
            toolbar.ID = "tmmToolbar";
            ((Selvivik.TellMeMore.Web.Learning.Toolbar)toolbar).Buttons = new Selvivik.TellMeMore.Web.Learning.SelvivikButtonCollection(new Selvivik.TellMeMore.Web.Learning.ToolbarButtonType[]
            {
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Help,
                Selvivik.TellMeMore.Web.Learning.ToolbarButtonType.Translation
            });

            Selvivik.Web.WebControls.SelvivikLabel message = Skinned(new Selvivik.Web.WebControls.SelvivikLabel(), "lblMsg");
            // Starts hidden, so its slot inside the chronometer div renders nothing unless the
            // label is made visible.
            message.Visible = false;
            lblMsg = message;

            Selvivik.Web.WebControls.SelvivikLabel instruction = Skinned(new Selvivik.Web.WebControls.SelvivikLabel(), "lblInstruction");
            lblInstruction = instruction;

            Selvivik.TellMeMore.WebControls.ScreenHelperControl helper = Skinned(new Selvivik.TellMeMore.WebControls.ScreenHelperControl(), "screenHelper");
            screenHelper = helper;

            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation information = Skinned(new Selvivik.TellMeMore.WebControls.Learning.ActivityInformation(), "activityInformation");
            activityInformation = information;

            System.Web.UI.WebControls.Panel subActivity = Skinned(new System.Web.UI.WebControls.Panel(), "pnlSubActivity");
            // The panel's only child at this point is a whitespace literal.
            AddChildren(subActivity, "\r\n    ");
            pnlSubActivity = subActivity;

            // This call fixes the indices used in RenderContent: 0 tooltip, 1 title, 2 toolbar, 3
            // message, 4 instruction, 5 helper, 6 information, 7 sub-activity panel. Inserting a
            // control at position 2, for example, would make parts[3] render the toolbar inside
            // the chronometer div.
            AddChildren(this, tooltip, title, toolbar, message, instruction, helper, information, subActivity);
            // Replaces default child rendering, so children appear only where RenderContent places
            // them.
            SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// A user control writes no tag of its own, so the wrapper div takes ClientID as its id. An
        /// invisible child still occupies its index but writes nothing.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            ControlCollection parts = container.Controls;
            writer.Write("\r\n<div id=\"");
            writer.Write(ClientID);
            writer.Write("\" class=\"dialogue\">\r\n    ");
            parts[0].RenderControl(writer);
            writer.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            parts[1].RenderControl(writer);
            writer.Write("\r\n        </h2>\r\n        ");
            // The toolbar renders directly after the title heading and before the chronometer div.
            parts[2].RenderControl(writer);
            writer.Write("\r\n        \r\n        <div class=\"chronometer\">\r\n            ");
            // The chronometer div holds the message label, which is empty while hidden.
            parts[3].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");
            parts[4].RenderControl(writer);
            writer.Write("\r\n            </h2>\r\n            ");
            // The screen helper renders inside the instruction area, after the instruction
            // heading.
            parts[5].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n        ");
            parts[6].RenderControl(writer);
            writer.Write("\r\n    </div>\r\n    ");
            // The sub-activity panel sits outside learningTop but still inside the dialogue
            // wrapper div.
            parts[7].RenderControl(writer);
            writer.Write("\r\n</div>\r\n");
        }
    }
}
