using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// System class definition of GrammarPracticeActivityExtenderClass.
    /// </summary>
    [TargetControlType(typeof(Selvivik.TellMeMore.Web.Common.UserControl))]
    [ClientScriptResource("Selvivik.Web.WebControls.GrammarPracticeActivityExtender", "Selvivik.TellMeMore.WebControls.Learning.GrammarPractice.ActivityExtender.GrammarPracticeActivityExtender.js")]
    [ToolboxData("<{0}:GrammarPracticeActivityExtender runat=server></{0}:GrammarPracticeActivityExtender>")]
    public class GrammarPracticeActivityExtender : ActivityExtender
    {
        /// <summary>
        /// Gets or sets the secondary link pop button client Ids needed for setting relative position.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("secondaryLinkAimClientIds")]
        public string SecondaryLinkAimClientIds
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the grammar sheet item text.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("grammarSheetItemText")]
        public string GrammarSheetItemText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets grammar links window title.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("grammarLinkWindowTitle")]
        public string GrammarLinkWindowTitle
        {
            get;
            set;
        }
    }
}
