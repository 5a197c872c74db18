using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Topic item control.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.TopicItem",
    "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicItem.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.TopicItem.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class TopicItem : AjaxScriptControlBase
    {
        /// <summary>
        /// Subtopic item list container.
        /// </summary>
        private PlaceHolder _subtopicItemListContainer = new PlaceHolder();

        /// <summary>
        /// Display subtopic item list.
        /// </summary>
        private string _displaySubtopicItemList = "none";

        /// <summary>
        /// Initializes a new instance of the <see cref="TopicItem"/> class.
        /// </summary>
        public TopicItem()
        {
            // The placeholder is created with the control, so subtopic lists can be added at any
            // time before rendering.
            Controls.Add(_subtopicItemListContainer);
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
                // The title is the enum member name, for example "Vocabulary" for a member of that
                // name, so it is not localized. Renaming an enum member changes the client value.
                return WorkshopType.ToString();
            }
        }

        /// <summary>
        /// Gets sub topic item list container.
        /// </summary>
        /// <value>Represents the subtopic item list container.</value>
        public PlaceHolder SubtopicItemListContainer
        {
            get
            {
                return _subtopicItemListContainer;
            }
        }

        /// <summary>
        /// Gets or sets the topic item title.
        /// </summary>
        /// <value>Represents the topic item title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the display list style.
        /// </summary>
        /// <value>Represents the visibility of subtopic item list.</value>
        public string DisplaySubtopicItemList
        {
            get
            {
                // This is a raw CSS display value that defaults to "none". Callers must assign a
                // valid value such as "block", because nothing checks it.
                return _displaySubtopicItemList;
            }
            set
            {
                _displaySubtopicItemList = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent control id.
        /// </summary>
        /// <value>The panel in which the TopicItem is contained.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set; }

        /// <summary>
        /// Gets or sets the topic item id.
        /// </summary>
        /// <value>Represents the topic item control id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("topicItemId")]
        public string TopicItemId { get; set; }

        /// <summary>
        /// Add sub topic itemist.
        /// </summary>
        /// <param name="subtopicItemList">Sub topic item list,</param>
        public void AddSubtopicItemList(SubtopicItemList subtopicItemList)
        {
            // Lists render in the order they are added, inside the placeholder created by the
            // constructor.
            _subtopicItemListContainer.Controls.Add(subtopicItemList);
        }

        /// <summary>
        /// On pre render.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected override void OnPreRender(System.EventArgs e)
        {
            // The base pre-render runs first, and then the descriptors that carry topicItemId and
            // categoriesTopicsPanelId to the client are registered.
            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
