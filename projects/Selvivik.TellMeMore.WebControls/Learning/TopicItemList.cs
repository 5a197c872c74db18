using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Topic item list control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.TopicItemList.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class TopicItemList : AjaxScriptControlBase
    {
        /// <summary>
        /// Sub container.
        /// </summary>
        private PlaceHolder _topicItemContainer = new PlaceHolder();

        /// <summary>
        /// Initializes a new instance of the <see cref="TopicItemList"/> class.
        /// </summary>
        public TopicItemList()
        {
            // This class has no client script resource and no OnPreRender, so it only groups topic
            // items on the server.
            Controls.Add(_topicItemContainer);
        }

        /// <summary>
        /// Gets topic item container.
        /// </summary>
        /// <value>Represents container item.</value>
        public PlaceHolder TopicItemContainer
        {
            get
            {
                return _topicItemContainer;
            }
        }

        /// <summary>
        /// Add a topic item.
        /// </summary>
        /// <param name="topicItem">Topic item.</param>
        public void AddTopicItem(TopicItem topicItem)
        {
            // Topic items render in the order they are added.
            _topicItemContainer.Controls.Add(topicItem);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
