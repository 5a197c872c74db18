using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// grammar links button expender.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior",
    "Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksButtonExtender.Script.GrammarLinksButtonBehavior.js")]
    [TargetControlType(typeof(System.Web.UI.Control))]
    public class GrammarLinksButtonExtender : AjaxExtenderControlBase
    {
        /// <summary>
        /// Represents the split charactor in the  links.
        /// </summary>
        private const string Split = ",";

        /// <summary>
        /// Pop button css collection.
        /// </summary>
        private Collection<string> popButtonCss;

        /// <summary>
        /// Initializes a new instance of the <see cref="GrammarLinksButtonExtender"/> class.
        /// </summary>
        public GrammarLinksButtonExtender()
        {
            // The close label is resolved when the control is constructed, using the culture that
            // is current at that point.
            PopupClose = LocalizationUtility.GetResourceString("STR_CLOSE");
        }

        /// <summary>
        /// Gets or sets activity extender id.
        /// </summary>
        /// <value>Represents the activity extender id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("activityExtenderId")]
        public string ActivityExtenderId { get; set; }

        /// <summary>
        /// Gets or sets popup close.
        /// </summary>
        /// <value>Represents the element of popup close.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("popupClose")]
        public string PopupClose { get; set; }

        /// <summary>
        /// Gets or sets grammar link type.
        /// </summary>
        /// <value>Represents the type of grammar links.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("grammarLinkType")]
        public GrammarLinksType GrammarLinkType { get; set; }

        /// <summary>
        /// Gets or sets associate button id.
        /// </summary>
        /// <value>Represents the associate button id.</value>
        [IDReferenceProperty]
        [ClientPropertyName("associatedButtonId")]
        [ExtenderControlProperty]
        public string AssociatedButtonId { get; set; }

        /// <summary>
        /// Gets or sets popup menu client id.
        /// </summary>
        /// <value>Represents the client id of the popup menu.</value>
        [ClientPropertyName("popupMenuClientId")]
        [ExtenderControlProperty]
        public string PopupMenuClientId { get; set; }
         
        /// <summary>
        /// Gets the Popup button all css state.
        /// </summary>
        /// <value>Represents all the pop button css.</value>
        [ClientPropertyName("allPopButtonCss")]
        [ExtenderControlProperty]
        public string AllPopButtonCss
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The CSS names are joined with commas. For example, "a", "b" and "c" give
                // "a,b,c".
                foreach (string css in PopButtonCss)
                {
                    sb.Append(css);
                    sb.Append(Split);
                }

                // The trailing separator is removed only when something was appended, so an empty
                // collection gives "".
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - Split.Length, Split.Length);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets pop button css.
        /// </summary>
        /// <value>The pop button css collection.</value>
        public Collection<string> PopButtonCss
        {
            get
            {
                // The collection is created on first access, so this getter never returns null.
                if (popButtonCss == null)
                {
                    popButtonCss = new Collection<string>();
                }

                return popButtonCss;
            }
        }
    }
}
