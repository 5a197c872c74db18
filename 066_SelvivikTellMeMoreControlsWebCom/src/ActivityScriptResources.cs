using System.Web.UI;

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js", "text/javascript")]
