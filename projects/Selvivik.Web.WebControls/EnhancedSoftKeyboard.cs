/*
 * Adds a title string to the base soft keyboard, sent to its own client script as the title
 * property along with everything the base keyboard sends.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls {
    [ClientScriptResource("Selvivik.Web.WebControls.EnhancedSoftkeyboard", "Selvivik.Web.WebControls.SoftKeyboard.Script.EnhancedSoftkeyboard.js")]
    public class EnhancedSoftKeyboard: SoftKeyboard {
        [ExtenderControlProperty()]
        [ClientPropertyName("title")]
        public string Title { get; set; }
    }
}
