/*
 * Builds the patchwork activity screen's control tree in code and writes its HTML layout by hand.
 * FrameworkInitialize calls BuildControlTree, which creates each child control, stores it in its
 * field and adds it to Controls in a fixed order. It then installs RenderContent as the render
 * delegate. RenderContent reads the children back by index and writes the markup around each one,
 * so the order of the AddParsedSubObject calls and the indices in RenderContent must change
 * together.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web.WebControls;

public class UserControls_Learning_Training_Patchwork_PatchworkActivityControl : Selvivik.TellMeMore.Web.Learning.PatchworkActivityControl
{
    #region Methods

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The tree is built after the base initialization, so every field holds its control before
        // later page lifecycle stages use it.
        BuildControlTree();
    }

    private void BuildControlTree()
    {
        // Adding children through IParserAccessor places them in Controls just as markup-parsed
        // children would be. Their positions are 0 to 8 in the order of the calls below.
        IParserAccessor parser = this;
        parser.AddParsedSubObject(BuildTooltip());
        parser.AddParsedSubObject(BuildTitle());
        parser.AddParsedSubObject(BuildToolbar());
        parser.AddParsedSubObject(BuildMessage());
        parser.AddParsedSubObject(BuildInstruction());
        parser.AddParsedSubObject(BuildScreenHelper());
        parser.AddParsedSubObject(BuildActivityInformation());
        parser.AddParsedSubObject(BuildSubActivityPanel());
        parser.AddParsedSubObject(BuildSoundPlayer());
        // With a render delegate set, the children are written only where RenderContent places
        // them, not one after another.
        SetRenderMethodDelegate(new RenderMethod(RenderContent));
    }

    private TooltipControl BuildTooltip()
    {
        TooltipControl tooltip = new TooltipControl();
        // The field keeps a direct reference to the control, so no lookup by ID is needed.
        tootipOnButton = tooltip;
        tooltip.ApplyStyleSheetSkin(Page);
        tooltip.ID = "tootipOnButton";
        return tooltip;
    }

    private SelvivikLabel BuildTitle()
    {
        SelvivikLabel label = new SelvivikLabel();
        tmmTitle = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "tmmTitle";
        return label;
    }

    private ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx BuildToolbar()
    {
        ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx toolbar = new ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
        tmmToolbar = toolbar;
        // The toolbar is a user control, so it is initialized against the page rather than skinned
        // like the plain web controls.
        toolbar.InitializeAsUserControl(Page);
        toolbar.ID = "tmmToolbar";
        // Only the Help and Options buttons are passed in. The collection built from this array
        // replaces the toolbar's button list.
        ToolbarButtonType[] buttons = new ToolbarButtonType[] { ToolbarButtonType.Help, ToolbarButtonType.Options };
        ((Toolbar)toolbar).Buttons = new SelvivikButtonCollection(buttons);
        return toolbar;
    }

    private SelvivikLabel BuildMessage()
    {
        SelvivikLabel label = new SelvivikLabel();
        tmmMessage = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "tmmMessage";
        // The message starts hidden. An invisible control renders nothing, so its slot in the
        // layout stays empty until something sets Visible to true.
        label.Visible = false;
        return label;
    }

    private SelvivikLabel BuildInstruction()
    {
        SelvivikLabel label = new SelvivikLabel();
        tmmInstruction = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "tmmInstruction";
        return label;
    }

    private ScreenHelperControl BuildScreenHelper()
    {
        ScreenHelperControl helper = new ScreenHelperControl();
        screenHelper = helper;
        helper.ApplyStyleSheetSkin(Page);
        helper.ID = "screenHelper";
        return helper;
    }

    private ActivityInformation BuildActivityInformation()
    {
        ActivityInformation information = new ActivityInformation();
        activityInformation = information;
        information.ApplyStyleSheetSkin(Page);
        information.ID = "activityInformation";
        return information;
    }

    private Panel BuildSubActivityPanel()
    {
        Panel panel = new Panel();
        pnlSubActivity = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "pnlSubActivity";
        return panel;
    }

    private SoundPlayerCtrl BuildSoundPlayer()
    {
        SoundPlayerCtrl player = new SoundPlayerCtrl();
        tmmSoundPlayer = player;
        player.ApplyStyleSheetSkin(Page);
        player.ID = "tmmSoundPlayer";
        return player;
    }

    /// <summary>
    /// Each index must match the order of the AddParsedSubObject calls: 0 tooltip, 1 title, 2
    /// toolbar, 3 message, 4 instruction, 5 screen helper, 6 activity information, 7 sub-activity
    /// panel, 8 sound player. Fewer children would make an index throw.
    /// </summary>
    private void RenderContent(HtmlTextWriter writer, Control container)
    {
        ControlCollection children = container.Controls;

        writer.Write("\r\n\r\n<div id=\"");
        // ClientID gives the outer div the control's page-unique id, so client script and CSS can
        // find this instance.
        writer.Write(ClientID);
        writer.Write("\" class=\"patchwork\">\r\n    ");
        children[0].RenderControl(writer);
        writer.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">");
        children[1].RenderControl(writer);
        writer.Write("</h2>\r\n        ");
        children[2].RenderControl(writer);
        writer.Write("\r\n        <div class=\"chronometer\">\r\n            ");
        // Index 3 is the message label, so it is rendered inside the chronometer div.
        children[3].RenderControl(writer);
        writer.Write("\r\n        </div>\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>");
        children[4].RenderControl(writer);
        writer.Write("</h2>");
        children[5].RenderControl(writer);
        writer.Write("\r\n        </div>\r\n        ");
        children[6].RenderControl(writer);
        writer.Write("\r\n    </div>    \r\n    ");
        // The sub-activity panel sits outside learningTop but inside the patchwork div. The sound
        // player is written into a separate SoundContainer div after it.
        children[7].RenderControl(writer);
        writer.Write("\r\n</div>\r\n<div id=\"SoundContainer\">\r\n    ");
        children[8].RenderControl(writer);
        writer.Write("\r\n</div>\r\n");
    }

    #endregion
}
