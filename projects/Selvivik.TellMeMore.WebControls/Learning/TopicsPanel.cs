using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Topic panel control.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.TopicsPanel",
    "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicsPanel.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.TopicsPanel.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class TopicsPanel : AjaxScriptControlBase
    {
        /// <summary>
        /// Topic item list container.
        /// </summary>
        private PlaceHolder _topicItemListContainer = new PlaceHolder();

        /// <summary>
        /// Display flag.
        /// </summary>
        private bool _display;

        /// <summary>
        /// Initializes a new instance of the <see cref="TopicsPanel"/> calss.
        /// </summary>
        public TopicsPanel()
        {
            // The placeholder is added at construction so that topic item lists can be attached
            // before rendering.
            Controls.Add(_topicItemListContainer);
        }

        /// <summary>
        /// Gets or sets the type of workshop mode.
        /// </summary>
        public WorkshopMode WorkshopType { get; set; }

        /// <summary>
        /// Gets the workshop type title.
        /// </summary>
        /// <value>Represents the workshop title text.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("workshopTitle")]
        public string WorkshopTitle
        {
            get
            {
                // This is the enum member name, with the same unlocalized naming rule as
                // TopicItem.WorkshopTitle.
                return WorkshopType.ToString();
            }
        }

        /// <summary>
        /// Gets the topic item list container.
        /// </summary>
        /// <value>Represents the top item list container.</value>
        public PlaceHolder TopicItemListContainer
        {
            get
            {
                return _topicItemListContainer;
            }
        }

        /// <summary>
        /// Gets or sets the topic panel title.
        /// </summary>
        /// <value>Represents text of the topic panel title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the category id.
        /// </summary>
        /// <value>Represents the category id.</value>
        public string CategoryId { get; set; }

        /// <summary>
        /// Gets the display list style.
        /// </summary>
        /// <value>Represents the visibility of topic panel.</value>
        public string DisplayTopicsPanel
        {
            get
            {
                // This maps the Display flag to a CSS display value. The default is false, which
                // gives "none", so the panel is hidden until Display is set.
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
        /// Gets or sets the array of topic item id.
        /// </summary>
        /// <value>Represents the array of the topic item id.</value>
        [ClientPropertyName("topicItemIdArray")]
        [ExtenderControlProperty]
        public string TopicItemIdArray { get; set; }

        /// <summary>
        /// Gets or sets the array of subtopic item list id.
        /// </summary>
        /// <value>Represents the array of the subtopic item list id.</value>
        [ClientPropertyName("subtopicItemListIdArray")]
        [ExtenderControlProperty]
        public string SubtopicItemListIdArray { get; set; }

        /// <summary>
        /// Add topic item list.
        /// </summary>
        /// <param name="topicItemList">Topic item list.</param>
        public void AddTopicItemList(TopicItemList topicItemList)
        {
            // Lists render in the order they are added. Duplicate instances are not checked.
            _topicItemListContainer.Controls.Add(topicItemList);
        }
        /// <summary>
        /// On pre render.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected override void OnPreRender(System.EventArgs e)
        {
            // The base pre-render runs before the descriptors are registered, so that
            // topicItemIdArray and subtopicItemListIdArray reach the client script.
            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
