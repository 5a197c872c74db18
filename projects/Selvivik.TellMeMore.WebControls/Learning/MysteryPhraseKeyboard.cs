using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using System.Web.UI;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Software keyboard for Mystery phrase activity.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced", "Selvivik.TellMeMore.WebControls.Learning.MysteryPhrase.Script.MysteryPhraseKeyboardEnhanced.js")]
    public class MysteryPhraseKeyboard : SoftKeyboard
    {
        /// <summary>
        /// Gets or sets UsedKeys.
        /// </summary>
        /// <value>
        /// The used keys.
        /// </value>
        [ExtenderControlProperty]
        [ClientPropertyName("usedKeys")]
        public string UsedKeys { get; set; }
    }
}
