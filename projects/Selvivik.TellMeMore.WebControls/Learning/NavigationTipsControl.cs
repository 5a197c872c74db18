/*
 * Template-rendered control that holds the text shown as a navigation hint next to the
 * next-activity arrow.
 */
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.ActivityNextButton.NavigationTipsControl.Html.NavigationTipsControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class NavigationTipsControl : AjaxScriptControlBase
    {       
        public string Text { get; set; }        
    }
}
