using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Workshop group control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.WorkshopGroups.html.WorkshopGroups.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class WorkshopGroups : AjaxScriptControlBase
    {
        /// <summary>
        /// Workshop group container place holder.
        /// </summary>
        private PlaceHolder _workshopGroupContainer = new PlaceHolder();
        
        /// <summary>
        /// Initializes a new instance of <see cref="WorkshopGroups"/> class.
        /// </summary>
        public WorkshopGroups()
        {
            // The placeholder is attached in the constructor so that groups added later render
            // inside this control.
            Controls.Add(_workshopGroupContainer);
        }

        /// <summary>
        /// Gets the workshop container place holder.
        /// </summary>
        public PlaceHolder WorkshopGroupContainer
        {
            get
            {
                return _workshopGroupContainer;
            }
        }

        /// <summary>
        /// Add workshop group control.
        /// </summary>
        /// <param name="workshopGroup">Workshop group.</param>
        public void AddWorkshopGroup(WorkshopGroup workshopGroup)
        {
            // Groups render in the order they are added.
            _workshopGroupContainer.Controls.Add(workshopGroup);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
