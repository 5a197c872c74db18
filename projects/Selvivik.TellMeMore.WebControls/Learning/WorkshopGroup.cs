using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Workshop group control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.WorkshopGroups.html.WorkshopGroup.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class WorkshopGroup : AjaxScriptControlBase
    {
        /// <summary>
        /// Show description flag.
        /// </summary>
        private bool _showDescription;

        /// <summary>
        /// Item container place holder.
        /// </summary>
        private PlaceHolder _itemContainer = new PlaceHolder();

        /// <summary>
        /// Initializes a new instance of <see cref="WorkshopGroup"/> class.
        /// </summary>
        public WorkshopGroup()
        {
            // One placeholder holds every kind of item, so workshop, activity and topic items
            // share a single render order.
            Controls.Add(_itemContainer);
        }

        /// <summary>
        /// Gets the item place holder.
        /// </summary>
        /// <value>Represents the item container.</value>
        public PlaceHolder ItemContainer
        {
            get
            {
                // The template places group content through this placeholder.
                return _itemContainer;
            }
        }

        /// <summary>
        /// Gets or sets the title of workshop group.
        /// </summary>
        /// <value>Represents the title of workshop group.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description of workshop group.
        /// </summary>
        /// <value>Represents the description of workshop group.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets the display state.
        /// </summary>
        /// <value>Represents the display state of the control.</value>
        public string DisplayDescription
        {
            get
            {
                // The description is hidden unless ShowDescription is true, because the default
                // false gives "none".
                if (_showDescription)
                {
                    return "block";
                }

                return "none";
            }
        }

        /// <summary>
        /// Gets or sets the show description flag.
        /// </summary>
        /// <value>Represents whether show the description with the group title.</value>
        public bool ShowDescription
        {
            get
            {
                return _showDescription;
            }
            set
            {
                _showDescription = value;
            }
        }

        /// <summary>
        /// Add workshop item.
        /// </summary>
        /// <param name="workshopItem">Workshop item.</param>
        public void AddWorkshopItem(WorkshopItem workshopItem)
        {
            // All three Add methods use the same container, so items appear in the order they are
            // added, whatever their type.
            _itemContainer.Controls.Add(workshopItem);
        }

        /// <summary>
        /// Add workshop activity item.
        /// </summary>
        /// <param name="workshopActivityItem">Workshop activity item.</param>
        public void AddWorkshopActivityItem(WorkshopActivityItem workshopActivityItem)
        {
            _itemContainer.Controls.Add(workshopActivityItem);
        }

        /// <summary>
        /// Add workshop topic item.
        /// </summary>
        /// <param name="workshopTopicItem">Workshop topic item.</param>
        public void AddWorkshopTopicItem(WorkshopTopicItem workshopTopicItem)
        {
            _itemContainer.Controls.Add(workshopTopicItem);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
