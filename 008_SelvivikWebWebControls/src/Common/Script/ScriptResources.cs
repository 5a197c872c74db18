using System.Web.UI;

// Scripts of this assembly that the site's pages add to their ScriptManager by name; not in the first commit,
// written from their callers.
// PopupContainer.js: WelcomeNeedActivation.RegisterScript.
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.PopupContainer.js", "text/javascript")]
// CommonScript.js: DefaultMasterPage.OnPreRender, on every page of the master page.
[assembly: WebResource("Selvivik.Web.WebControls.Common.Script.CommonScript.js", "text/javascript")]
