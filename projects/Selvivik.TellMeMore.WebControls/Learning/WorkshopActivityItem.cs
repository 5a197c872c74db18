using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Workshop activity item control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.WorkshopGroups.html.WorkshopActivityItem.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class WorkshopActivityItem : AjaxScriptControlBase
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>Represents the title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>Represents the icon.</value>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>Represents description information.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the workshop activity link.
        /// </summary>
        /// <value>Represents the workshop activity link.</value>
        public string ActivityLink { get; set; }
    }
} // Selvivik.TellMeMore.WebControls.Learning
