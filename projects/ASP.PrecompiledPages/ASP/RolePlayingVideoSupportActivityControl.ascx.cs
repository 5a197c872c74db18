/*
 * Builds this role-playing video support activity control's child controls in code and renders
 * them inside fixed HTML markup. FrameworkInitialize runs the base setup and then
 * BuildControlTree. BuildControlTree creates seven children in a set order, stores each in a
 * base-class field, and adds each through IParserAccessor. It then registers RenderContent, which
 * writes the wrapper markup and renders the children by their index, so those indexes depend on
 * the order in which the children were added.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace ASP
{
    public class objects_usercontrols_learning_training_roleplaying_roleplayingvideosupport_roleplayingvideosupportactivitycontrol_ascx : RolePlayingVideoSupportActivityControl
    {
        public objects_usercontrols_learning_training_roleplaying_roleplayingvideosupport_roleplayingvideosupportactivitycontrol_ascx()
        {
            // Sets the app-relative path of the matching .ascx file, so the control's virtual
            // location is known.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingVideoSupport/RolePlayingVideoSupportActivityControl.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Runs after base.FrameworkInitialize, so the base setup is finished before any child
            // is created.
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            IParserAccessor parser = this;
            // These seven calls fix the child indexes 0 to 6 that RenderContent uses; reordering
            // or inserting a call moves controls into different HTML slots.
            parser.AddParsedSubObject(CreateTooltipOnButton());
            parser.AddParsedSubObject(CreateTitleLabel());
            parser.AddParsedSubObject(CreateToolbar());
            parser.AddParsedSubObject(CreateInstructionLabel());
            parser.AddParsedSubObject(CreateScreenHelper());
            parser.AddParsedSubObject(CreateActivityInformation());
            parser.AddParsedSubObject(CreateSubActivityPanel());
            // Rendering now goes through RenderContent, so each child appears only at the position
            // that method gives it.
            SetRenderMethodDelegate(RenderContent);
        }

        private TooltipControl CreateTooltipOnButton()
        {
            TooltipControl tooltip = new TooltipControl();
            // The base-class field is set before styling and ID, so it refers to the same instance
            // that is later added to the tree.
            tootipOnButton = tooltip;
            tooltip.ApplyStyleSheetSkin(Page);
            tooltip.ID = "tootipOnButton";
            return tooltip;
        }

        private Label CreateTitleLabel()
        {
            Label label = new Label();
            lblTitle = label;
            label.ApplyStyleSheetSkin(Page);
            label.ID = "lblTitle";
            return label;
        }

        private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx CreateToolbar()
        {
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx toolbar = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            tmmToolbar = toolbar;
            // This is a nested user control, so it is initialized against the hosting Page rather
            // than skinned like the plain controls.
            toolbar.InitializeAsUserControl(Page);
            toolbar.ID = "tmmToolbar";
            // Only the Help and Options button types are passed into the toolbar's button
            // collection.
            ToolbarButtonType[] buttons = { ToolbarButtonType.Help, ToolbarButtonType.Options };
            ((Toolbar)toolbar).Buttons = new SelvivikButtonCollection(buttons);
            return toolbar;
        }

        private SelvivikLabel CreateInstructionLabel()
        {
            SelvivikLabel label = new SelvivikLabel();
            lblInstruction = label;
            label.ApplyStyleSheetSkin(Page);
            label.ID = "lblInstruction";
            return label;
        }

        private ScreenHelperControl CreateScreenHelper()
        {
            ScreenHelperControl helper = new ScreenHelperControl();
            screenHelper = helper;
            helper.ApplyStyleSheetSkin(Page);
            helper.ID = "screenHelper";
            return helper;
        }

        private ActivityInformation CreateActivityInformation()
        {
            ActivityInformation information = new ActivityInformation();
            activityInformation = information;
            information.ApplyStyleSheetSkin(Page);
            information.ID = "activityInformation";
            return information;
        }

        private Panel CreateSubActivityPanel()
        {
            Panel panel = new Panel();
            pnlSubActivity = panel;
            panel.ApplyStyleSheetSkin(Page);
            panel.ID = "pnlSubActivity";
            ((IParserAccessor)panel).AddParsedSubObject(new LiteralControl("\r\n              \r\n        "));
            return panel;
        }

        /// <summary>
        /// The container is the control whose Controls were filled by BuildControlTree, so the
        /// indexes below match that order.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            ControlCollection children = container.Controls;

            writer.Write("\r\n<div id=\"");
            // The outer div takes the control's ClientID, so each instance on a page gets its own
            // element id.
            writer.Write(ClientID);
            writer.Write("\"  class=\"rolePlaying\">\r\n      ");
            // Index 0 is the tooltip, written before the learningTop block.
            children[0].RenderControl(writer);
            writer.Write("\r\n          <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
            children[1].RenderControl(writer);
            writer.Write("\r\n        </h2>\r\n        ");
            children[2].RenderControl(writer);
            // The chronometer div is written empty, and no child control is placed inside it.
            writer.Write("\r\n    \r\n    <div class=\"chronometer\">\r\n    </div>\r\n             <div class=\"instruction\" id=\"instructionArea\"> \r\n            <h2>\r\n                ");
            children[3].RenderControl(writer);
            writer.Write("<span></span>\r\n            </h2>\r\n            ");
            children[4].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n           ");
            // Index 5, the activity information, closes out the learningTop block, after the
            // instruction area.
            children[5].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n    <div class=\"learning \">\r\n        <div class=\"contentArea rolePlaying\">\r\n        ");
            // Index 6, the sub-activity panel, fills the contentArea div.
            children[6].RenderControl(writer);
            writer.Write("\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n");
        }
    }
}
