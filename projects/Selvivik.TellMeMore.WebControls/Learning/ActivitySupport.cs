/*
 * Carries one support entry as plain settable strings: its title, description, icon, link and
 * button caption. Its attribute pairs it with an HTML template resource.
 */
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivitySupport.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivitySupport : AjaxScriptControlBase
    {
        #region Properties

        public string Title { get; set; }

        public string Description { get; set; } 

        public string Icon { get; set; }

        public string ActivityLink { get; set; }

        public string ButtonTitle { get; set; } 

        #endregion
    }
}
