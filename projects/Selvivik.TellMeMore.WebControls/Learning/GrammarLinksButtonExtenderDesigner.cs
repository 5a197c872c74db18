using System.Web.UI;
using System.Web.UI.Design;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Ajax GrammarLinks Button Control Designer.
    /// </summary>
    [TargetControlType(typeof(System.Web.UI.ExtenderControl))]
    public class GrammarLinksButtonExtenderDesigner : ControlDesigner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GrammarLinksButtonExtenderDesigner"/> class.
        /// </summary>
        public GrammarLinksButtonExtenderDesigner()
        {
        }
    }
}
