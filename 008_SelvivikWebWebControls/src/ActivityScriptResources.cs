using System.Web.UI;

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
