using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Workshop item control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.WorkshopGroups.html.WorkshopItem.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class WorkshopItem : AjaxScriptControlBase
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>Represents the title.</value>
        public string Title { get; set; }
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>Represents description information.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the workshop link.
        /// </summary>
        /// <value>Represents the workshop link.</value>
        public string WorkshopLink { get; set; }
    }
} // Selvivik.TellMeMore.WebControls.Learning
