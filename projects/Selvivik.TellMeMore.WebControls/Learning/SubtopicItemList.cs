using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// SubTopicItemList control.
    /// </summary>
	[ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList",
"Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItemList.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.SubTopicItemList.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class SubtopicItemList : AjaxScriptControlBase
    {
         /// <summary>
        /// Sub topic item container.
        /// </summary>
        private PlaceHolder _subtopicItemContainer = new PlaceHolder();
        /// <summary>
        /// Display flag.
        /// </summary>
        private bool _display;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubtopicItemList"/> calss.
        /// </summary>
        public SubtopicItemList()
        {
            // The placeholder is added in the constructor so that it exists in the control tree
            // before any subtopic items are added to it.
            Controls.Add(_subtopicItemContainer);
        }

        /// <summary>
        /// Gets sub topic item container.
        /// </summary>
        /// <value>Represents the sub topic item container.</value>
        public PlaceHolder SubtopicItemContainer
        {
            get
            {
                // Callers, and the HTML template, add children through this placeholder, so its
                // position in the tree fixes where the items render.
                return _subtopicItemContainer;
            }
        }

        /// <summary>
        /// Gets the display list style.
        /// </summary>
        /// <value>Represents the visibility of sub topic item list.</value>
        public string DisplaySubtopicItemList
        {
            get
            {
                // The value is a CSS display value for the template. If Display was never set it
                // stays false, so the list starts hidden.
                if (_display)
                {
                    return "block";
                }
                return "none";
            }
        }

        /// <summary>
        /// Gets or sets display flag.
        /// </summary>
        /// <value>Represents the visibility of sub topic item list.</value>
        public bool Display
        {
            get
            {
                return _display;
            }
            set
            {
                _display = value;
            }
        }

        /// <summary>
        /// Gets or sets the topic item id.
        /// </summary>
        /// <value>Represents the topic item control id.</value>
        public string TopicItemId { get; set; }

        /// <summary>
        /// Gets or sets the array of subtopic item id.
        /// </summary>
        /// <value>Represents the array of the subtopic item id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("subtopicItemIdArray")]
        public string SubtopicItemIdArray { get; set; }

        /// <summary>
        /// Add sub topic item.
        /// </summary>
        /// <param name="subtopicItem">Sub topic item,</param>
        public void AddSubtopicItem(SubtopicItem subtopicItem)
        {
            // Items render in the order they are added. Nothing stops the same instance from being
            // added twice, and ASP.NET then moves it rather than copying it.
            _subtopicItemContainer.Controls.Add(subtopicItem);
        }

        /// <summary>
        /// On pre render.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected override void OnPreRender(System.EventArgs e)
        {
            // The base pre-render runs first so that its setup is done before the script
            // descriptors are registered.
            base.OnPreRender(e);

            // This registration sends properties such as subtopicItemIdArray to the client
            // behaviour. Without it the client script gets no values for this control.
            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
