/*
 * Builds a user control's child tree in code and renders it through a custom render delegate.
 * FrameworkInitialize calls BuildControlTree, which adds a tooltip, a title label, a toolbar with
 * Help and Settings buttons, and a sub-activity panel as children in that order, storing each one
 * in a field the class inherits. RenderContent then writes the surrounding HTML and renders the
 * children by position, so the order in which they are added decides where each appears.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web.Learning;

namespace ASP
{
public class objects_usercontrols_learning_training_pronunciationphoneme_pronunciationphonemeactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.PronunciationPhonemeActivityControl
{
    public objects_usercontrols_learning_training_pronunciationphoneme_pronunciationphonemeactivitycontrol_ascx() {
        AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/PronunciationPhoneme/PronunciationPhonemeActivityControl.ascx";
    }

    /// <summary>
    /// The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    
    protected global_asax ApplicationInstance {
        get {
            return (global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// The base initialization runs first, then the child tree is built, so the child controls
    /// exist before the later page lifecycle stages.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        BuildControlTree();
    }

    private TooltipControl BuildTooltipOnButton() {
        TooltipControl tooltip = new TooltipControl();
        // The field is assigned before the control is configured, so the inherited code reaches
        // the same instance that is added to the tree.
        tooltipOnButton = tooltip;
        tooltip.ApplyStyleSheetSkin(Page);
        tooltip.ID = "tooltipOnButton";
        return tooltip;
    }

    private SelvivikLabel BuildActivityTitleLabel() {
        SelvivikLabel label = new SelvivikLabel();
        lblActivityTitle = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "lblActivityTitle";
        return label;
    }

    private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx BuildToolbar() {
        objects_usercontrols_learning_training_common_toolbar_toolbar_ascx toolbar = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
        tmmToolbar = toolbar;
        // The nested user control is tied to the page before its ID and buttons are set.
        toolbar.InitializeAsUserControl(Page);
        toolbar.ID = "tmmToolbar";
        ToolbarButtonType[] buttons = new ToolbarButtonType[] { ToolbarButtonType.Help, ToolbarButtonType.Settings };
        toolbar.Buttons = new SelvivikButtonCollection(buttons);
        return toolbar;
    }

    private System.Web.UI.WebControls.Panel BuildSubActivityPanel() {
        System.Web.UI.WebControls.Panel panel = new System.Web.UI.WebControls.Panel();
        pnlSubActivity = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "pnlSubActivity";
        IParserAccessor panelParser = panel;
        // The panel starts with a single whitespace literal as its child.
        panelParser.AddParsedSubObject(new LiteralControl("\r\n    "));
        return panel;
    }

    private void BuildControlTree() {
        IParserAccessor parser = this;
        parser.AddParsedSubObject(BuildTooltipOnButton());
        parser.AddParsedSubObject(BuildActivityTitleLabel());
        parser.AddParsedSubObject(BuildToolbar());
        parser.AddParsedSubObject(BuildSubActivityPanel());
        // From here on, RenderContent replaces the default rendering of the child controls.
        SetRenderMethodDelegate(RenderContent);
    }

    private void RenderContent(HtmlTextWriter writer, Control container) {
        writer.Write("\r\n<div id=\"");
        writer.Write(ClientID);
        writer.Write("\" class=\"pronunciationPhoneme\">\r\n    ");
        // Positions 0 to 3 follow the order of the AddParsedSubObject calls, so adding or
        // reordering a child shifts every index below.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");
        container.Controls[1].RenderControl(writer);
        writer.Write("\r\n        </h2>\r\n        ");
        container.Controls[2].RenderControl(writer);
        writer.Write("\r\n    </div>\r\n    ");
        // The panel is rendered after the closing learningTop div, inside the outer wrapper.
        container.Controls[3].RenderControl(writer);
        writer.Write("\r\n  \r\n</div>\r\n");
    }
}
}
