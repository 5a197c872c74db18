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

// Client scripts of the activities (second half), free mode, exports and speech recognition that this assembly's
// controls name ([ClientScriptResource]); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.AudioAndPDAExports.Script.GuidedModeAudioAndPDA.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingVideoSupport.RolePlayingVideoSupportSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Writing.WritingSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Riddles.RiddleSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Glossary.GlossarySubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.CulturalCards.CulturalCardsSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Maps.MapsSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarExplanation.GrammarExplanationSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsAudioDiffusionSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsTranslationSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.ConjugatedVerbs.ConjugatedVerbsSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAndThemes.WordAndThemesSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAndFunctions.WordAndFunctionsSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.PronunciationSentence.PronunciationSentenceSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordPronunciation.WordPronunciationSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.PronunciationPhoneme.PronunciationPhonemeSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarLinks.GrammarLinksSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingDubbing.RolePlayingDubbingSubActivity.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MysteryPhrase.MysteryPhraseSubActivity.js", "text/javascript")]
