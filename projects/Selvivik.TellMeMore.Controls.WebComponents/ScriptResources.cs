using System.Web.UI;

// Client scripts of the activities (second half), free mode, exports and speech recognition that this assembly's
// controls name ([ClientScriptResource]); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.RecoDllCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.RecoServerCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.SoundCurvesCtrl.js", "text/javascript")]

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js", "text/javascript")]
