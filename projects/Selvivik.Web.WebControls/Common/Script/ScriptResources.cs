using System.Web.UI;

// Scripts of this assembly that the site's pages and the controls' [ClientScriptResource] attributes add to the
// ScriptManager by name; not in the first commit, written from their callers and controls.
// PopupContainer.js: WelcomeNeedActivation.RegisterScript.
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.PopupContainer.js", "text/javascript")]
// CommonScript.js: DefaultMasterPage.OnPreRender, on every page of the master page.
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.CommonScript.js", "text/javascript")]
// The client bases of the extenders and script controls, and the controls' own scripts.
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.BehaviorBase.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.ControlBase.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.PopupMenu.PopupMenu.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.StyledButton.StyledButton.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.StyledDropDownList.StyledDropDownList.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.StyledDropDownListWithButton.StyledDropDownListWithButton.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.ZoomBar.ZoomBar.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.ContainerTree.js.ContainerTree.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.ClientPropertyMap.ClientPropertyMap.js", "text/javascript")]

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.Web.WebControls.DragAndDrop.DragAndDropExtender.DragAndDropBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.DragAndDrop.DragAndDropItem.DragAndDropItemBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.DragAndDrop.DragAndDropPanel.DragAndDropPanelBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.SoftKeyboard.Script.SoftKeyboard.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.SoftKeyboard.Script.EnhancedSoftkeyboard.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.SoftKeyboard.Script.PracticeSoftKeyboard.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.ProgressBar.Script.ProgressBarBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.MediumPlayer.MediumPlayerExtenderBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.Web.WebControls.VideoPlayer.Script.VideoPlayerBehavior.js", "text/javascript")]
