using System.Web.UI;

// BasePage.OnInit adds jQuery to every page's ScriptManager as the web resource
// "Selvivik.TellMeMore.Web.Common.Page.jquery-1.3.2.min.js" of this assembly. That file is not in the first commit and
// jQuery 1.3.2 is not served by a package registry: the resource holds jQuery 1.12.4 (npm package jquery, MIT licence,
// embedded under the name the code asks for; see the project file).
[assembly: WebResource("Selvivik.TellMeMore.Web.Common.Page.jquery-1.3.2.min.js", "text/javascript")]
// The same file under the name of BasePage's debug script (JQUERY_RESOURCE_DEBUG).
[assembly: WebResource("Selvivik.TellMeMore.Web.Common.Page.jquery-1.3.2.js", "text/javascript")]
// The client behaviour of BasePageExtender ([ClientScriptResource]).
[assembly: WebResource("Selvivik.TellMeMore.Web.Common.Page.BasePageBehavior.js", "text/javascript")]
