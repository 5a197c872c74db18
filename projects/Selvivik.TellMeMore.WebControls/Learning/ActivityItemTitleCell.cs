/*
 * Declares a title cell paired with an HTML template resource; its only member is a settable Title
 * string.
 */
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityItemTitleCell.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivityItemTitleCell : AjaxScriptControlBase
    {
        public string Title { get; set; }
    }
}
