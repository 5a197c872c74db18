// Selvivik.Web.WebControls.Common.Script.CommonScript.js: loaded by the master page (DefaultMasterPage.OnPreRender)
// for "the client-side functions"; not in the first commit. No file of the project names a function of it, so it
// holds none.
