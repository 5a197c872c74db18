using System.Web.UI;

// The client script of UserOptionsUserControl ([ClientScriptResource]); not in the first commit, written from the
// control.
[assembly: WebResource("Selvivik.TellMeMore.Web.Objects.UserControls.SystemManagement.UserOptions.UserOptions.js", "text/javascript")]
