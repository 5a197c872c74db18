using System.Web.UI;

// Client scripts of the activities (second half), free mode, exports and speech recognition that this assembly's
// controls name ([ClientScriptResource]); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.CategoriesTopicsPanel.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.DidYouKnowItem.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.GrammarCategoriesControl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.ListeningCategoriesControl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.RadioButtonItem.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SpeakingCategoriesControl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItem.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItemList.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicItem.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicsPanel.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.VocabularyCategoriesControl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Script.ActivityItemCell.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.Common.SpeechRecoMessageBox.Script.SpeechRecoMessageBox.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.AudioAndPDAExports.ExportButton.Script.ExportButton.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptList.Script.ScriptListItem.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBar.Script.VideoPlayerControlBarBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBar.Script.RolePlayingControlBarBehavior.js", "text/javascript")]
