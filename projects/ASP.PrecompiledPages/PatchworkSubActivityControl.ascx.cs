/*
 * Builds a patchwork sub-activity's drag-and-drop area in code and writes its HTML around the
 * children. BuildControlTree adds three PatchworkPanel controls, a panel holding the solution and
 * correction buttons, and a drag-and-drop extender, then sets RenderContent as the render
 * delegate. The panels and the extender refer to each other by string ID, so renaming any ID means
 * changing those strings too. RenderContent places the children by index, which must follow the
 * order in which they are added.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

public class UserControls_Learning_Training_Patchwork_PatchworkSubActivityControl : Selvivik.TellMeMore.Web.Learning.PatchworkSubActivityControl
{
    #region Methods

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildControlTree();
    }

    private void BuildControlTree()
    {
        // The children are added at positions 0 to 4: image panels, image drag-and-drop panel,
        // text panel, button panel, extender.
        IParserAccessor parser = this;
        parser.AddParsedSubObject(BuildImagePanels());
        parser.AddParsedSubObject(BuildImagePanelDragAndDrop());
        parser.AddParsedSubObject(BuildTextPanel());
        parser.AddParsedSubObject(BuildCorrectionButtonPanel());
        parser.AddParsedSubObject(BuildDragAndDropExtender());
        SetRenderMethodDelegate(new RenderMethod(RenderContent));
    }

    private PatchworkPanel BuildImagePanels()
    {
        PatchworkPanel panel = new PatchworkPanel();
        tmmImagePanels = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "tmmImagePanels";
        panel.CssClass = "imagePanel";
        // These strings must equal the IDs given to the other two panels below. They link this
        // panel to its drop targets by name, not by reference.
        panel.DragInDropPanelId = "tmmImagePanelDragAndDrop";
        panel.DragOutDropPanelId = "tmmTextPanel";
        // Each of the three panels is marked as loading for the first time when it is created.
        panel.IsFirstTimeLoaded = true;
        return panel;
    }

    private PatchworkPanel BuildImagePanelDragAndDrop()
    {
        PatchworkPanel panel = new PatchworkPanel();
        tmmImagePanelDragAndDrop = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "tmmImagePanelDragAndDrop";
        panel.CssClass = "imagePanelDragAndDrop";
        panel.IsFirstTimeLoaded = true;
        return panel;
    }

    private PatchworkPanel BuildTextPanel()
    {
        PatchworkPanel panel = new PatchworkPanel();
        tmmTextPanel = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "tmmTextPanel";
        panel.CssClass = "textPanel";
        panel.IsFirstTimeLoaded = true;
        return panel;
    }

    private SelvivikButton BuildSolutionButton()
    {
        SelvivikButton button = new SelvivikButton();
        tmmSolution = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmSolution";
        ((IAttributeAccessor)button).SetAttribute("style", "visibility:hidden");
        return button;
    }

    private SelvivikButton BuildCorrectionButton()
    {
        SelvivikButton button = new SelvivikButton();
        tmmCorrection = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmCorrection";
        ((IAttributeAccessor)button).SetAttribute("style", "display:none;");
        return button;
    }

    /// <summary>
    /// This panel has no render delegate, so it renders its own children in order. The literals
    /// wrap the two buttons in a buttonList div.
    /// </summary>
    private Panel BuildCorrectionButtonPanel()
    {
        Panel panel = new Panel();
        pnlCorrectionButton = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "pnlCorrectionButton";

        IParserAccessor parser = panel;
        parser.AddParsedSubObject(new LiteralControl("\r\n         <div class=\"buttonList\">\r\n"));
        parser.AddParsedSubObject(BuildSolutionButton());
        parser.AddParsedSubObject(new LiteralControl("\r\n"));
        parser.AddParsedSubObject(BuildCorrectionButton());
        parser.AddParsedSubObject(new LiteralControl("\r\n          </div>\r\n        "));
        return panel;
    }

    private DragAndDropExtender BuildDragAndDropExtender()
    {
        DragAndDropExtender extender = new DragAndDropExtender();
        tmmDragAndDropExtender = extender;
        extender.ApplyStyleSheetSkin(Page);
        extender.ID = "tmmDragAndDropExtender";
        // The extender targets the text panel by ID, the same panel the image panels use as their
        // drag-out target.
        extender.TargetControlID = "tmmTextPanel";
        extender.HoldPlace = true;
        return extender;
    }

    /// <summary>
    /// The indices follow the build order: 0 and 1 go in firstArea, 2 goes in lastArea, 3 goes in
    /// buttonPanelArea, and 4, the extender, comes after the closing div of the content area.
    /// </summary>
    private void RenderContent(HtmlTextWriter writer, Control container)
    {
        ControlCollection children = container.Controls;

        writer.Write("\r\n\r\n<div id=\"");
        writer.Write(ClientID);
        writer.Write("\" class=\"contentArea\">\r\n    <div class=\"questionAndAnswerArea\">\r\n        <div>\r\n            <div class=\"patchworkControl\">\r\n                <div class=\"firstArea\">\r\n                    ");
        children[0].RenderControl(writer);
        writer.Write("\r\n                    ");
        children[1].RenderControl(writer);
        writer.Write("\r\n                </div>\r\n                <div class=\"middleArea\"></div>\r\n                <div class=\"lastArea\">\r\n                ");
        children[2].RenderControl(writer);
        writer.Write("\r\n                <div class=\"");
        // PanelBottomCss is written straight into the class attribute of an empty div under the
        // text panel. Its value comes from the base class.
        writer.Write(PanelBottomCss);
        writer.Write("\"></div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"buttonPanelArea\">\r\n        ");
        children[3].RenderControl(writer);
        writer.Write("\r\n        </div>  \r\n    </div>\r\n</div>\r\n\r\n");
        // The extender renders outside the content area's div, after all of its markup.
        children[4].RenderControl(writer);
    }

    #endregion
}
