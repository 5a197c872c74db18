using System.Web.UI;

// Client scripts of this assembly's controls, named by their [ClientScriptResource] attributes; not in the first
// commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Script.GlobalNavigationBar.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.DisciplineBubble.Script.DisciplineBubbleBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowConfirm.Script.DialogueWindowConfirm.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowInformation.Script.DialogueWindowInformationBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemContainerBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.ScreenHelper.Script.ScreenHelperBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.LevelListControl.Script.LevelListControlBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.TestResultTip.Script.TestResultTipBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Common.Tooltip.Script.TooltipBehavior.js", "text/javascript")]
