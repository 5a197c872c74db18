using System.Web.UI;

// Client scripts of the activities that this assembly's controls name ([ClientScriptResource],
// ScriptManager.RegisterClientScriptResource); not in the first commit, written from the controls.
[assembly: WebResource("Selvivik.TellMeMore.Web.Common.SubActivity.SubActivityControlBase.js", "text/javascript")]
[assembly: WebResource("Selvivik.TellMeMore.Web.Common.ActivityExtender.ActivityBehaviorBase.js", "text/javascript")]
