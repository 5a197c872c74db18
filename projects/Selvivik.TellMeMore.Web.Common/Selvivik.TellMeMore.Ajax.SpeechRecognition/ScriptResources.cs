using System.Web.UI;

// Client scripts of the activities (second half), free mode, exports and speech recognition that this assembly's
// controls name ([ClientScriptResource]); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Ajax.Tools.IPA.IpaCtrl.js", "text/javascript")]
