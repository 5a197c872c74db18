using System.Web.UI;

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Common.Toolbar.Script.Toolbar.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RightWord.RightWordWithoutRecoSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordOrder.Script.WordOrderWithoutRecoSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation.MediaWordAssociationWithoutRecoSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dictation.DictationSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.TextTransformation.TextTransformationSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.Questions.QuestionsSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.SentencePractice.SentencePracticeSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarPractice.GrammarPracticeSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.VideoSupport.VideoSupportSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.FillInTheBlanks.FillInTheBlanksSubActivityControl.js", "text/javascript")]
