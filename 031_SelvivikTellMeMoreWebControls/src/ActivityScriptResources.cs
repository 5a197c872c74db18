using System.Web.UI;

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.Common.ActivityNextButton.ActivityNextButtonControl.Script.ActivityNextButtonBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.Common.ActivityInformation.Script.ActivityInformation.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.Common.Proposal.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithRadio.Script.ProposalItemWithRadio.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.Script.ProposalRadioGroup.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.Script.Question.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderItem.Script.WordOrderItemBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderPanel.Script.WordOrderPanelBehavior.js", "text/javascript")]
