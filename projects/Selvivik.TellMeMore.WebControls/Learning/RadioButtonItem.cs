/*
 * Holds the text, value and index of one radio choice as plain properties. It declares no
 * client-bound properties and no pre-render registration of its own.
 */
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.RadioButtonItem.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem", 
        "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.RadioButtonItem.js")]
    public class RadioButtonItem : AjaxScriptControlBase
    {
        #region Properties

        
        public string Text { get; set; }

        public string Value { get; set; }

        public int Index { get; set; }

        #endregion
    }
}
