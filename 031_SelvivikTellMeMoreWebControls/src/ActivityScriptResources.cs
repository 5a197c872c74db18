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
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.Common.WordHelp.WordHelpExtender.Script.WordHelpBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociation.MediaWordAssociationWordList.Script.MediaWordAssociationWordListBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.Script.ProposalCheckGroup.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup.Script.ProposalQuestionRadioGroup.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithCheck.Script.ProposalItemWithCheckBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithQuestionRadio.Script.ProposalItemWithQuestionRadio.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.GrammarPractice.ActivityExtender.GrammarPracticeActivityExtender.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.SentencePractice.ActivityExtender.SentencePracticeActivityExtender.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksItem.Script.FillInTheBlanksItemBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksPanel.Script.FillInTheBlanksPanelBehavior.js", "text/javascript")]
