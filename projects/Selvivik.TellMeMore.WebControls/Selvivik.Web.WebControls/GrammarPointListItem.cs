using Selvivik.Web.WebControls;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Grammar point list item.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GrammarExplanation.GrammarPointListItem.GrammarPointListItem.htm",
    "Selvivik.TellMeMore.WebControls")]
    public class GrammarPointListItem
    {
        /// <summary>
        /// Get or set grammar point title.
        /// </summary>
        /// <value>Represents the grammar point title.</value>
        public string GrammarPointTitle { get; set; }

        /// <summary>
        /// Gets or sets the sub activity id.
        /// </summary>
        /// <value>Represents the sub activity id.</value>
        public string SubActivityId { get; set; }

        /// <summary>
        /// Gets or sets the grammar point title id.
        /// </summary>
        /// <value>Represents the grammar point title id.</value>
        public string GrammarPointTitleId { get; set; }

        /// <summary>
        /// Gets or sets the current class name.
        /// </summary>
        /// <value>Represents the current class name.</value>
        public string CurrentClass { get; set; }

        /// <summary>
        /// Gets or sets the grammar point index.
        /// </summary>
        /// <value>Represents the index of grammar point.</value>
        public string GrammarPointIndex { get; set; }
    }
}
