using System.Web;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Workshop topic item control.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.WorkshopGroups.html.WorkshopTopicItem.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class WorkshopTopicItem : AjaxScriptControlBase
    {
        /// <summary>
        /// Gets or sets title.
        /// </summary>
        /// <value>Represents the title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>Represents the icon.</value>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the topic id.
        /// </summary>
        /// <value>The topic id.</value>
        public string TopicId { get; set; }

        /// <summary>
        /// Gets or sets work shop name.
        /// </summary>
        /// <value>Represents the work shop name.</value>
        public string WorkShopName { get; set; }

        /// <summary>
        /// Gets topic title key value.
        /// </summary>
        /// <value>Represents the key-value pair of topic title.</value>
        public string TopicTitleKeyValue
        {
            get 
            { 
                // The workshop name and title are joined with " - " and URL-encoded as one value.
                // For example, "Grammar" and "Verbs & Tenses" give "Grammar+-+Verbs+%26+Tenses". A
                // null part becomes an empty string in the join.
                return "bcdtuk="+HttpUtility.UrlEncode(WorkShopName + " - " + Title); 
            }
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
