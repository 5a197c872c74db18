/*
 * A button whose state the browser script controls: the control's client id, an enabled flag and
 * five CSS class names, one per button state, are sent to the script under their
 * ClientPropertyName names, while the HTML template renders the markup.
 */
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:StateButton runat=server></{0}:StateButton>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.StateButton", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.StateButton.StateButton.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.StateButton.StateButton.htm", "Selvivik.TellMeMore.WebControls")]    
    public class StateButton : AjaxScriptControlBase
    {
        public StateButton()
        {
            // Buttons start enabled unless the page sets EnableControl to false.
            this.EnableControl = true;
        }

        /// <summary>
        /// Sent as "id"; using ClientID gives each button on a page its own script object id.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return this.ClientID; }
        }

        #region ClienetProperties
        /// <summary>
        /// Text and ControlCss are not sent to the script; only the HTML template can read them.
        /// </summary>
        public string Text { get; set; }

        [ClientPropertyName("enable")]
        [ExtenderControlProperty()]
        public bool EnableControl { get; set; }

        public string ControlCss { get; set; }
        
        /// <summary>
        /// None of the five state classes has a default here, so the page must set each one the
        /// script applies, and each ClientPropertyName must match the script's property name.
        /// </summary>
        [ClientPropertyName("normalCss")]
        [ExtenderControlProperty()]
        public string NormalCss { get; set; }

        [ClientPropertyName("selectedCss")]
        [ExtenderControlProperty()]
        public string SelectedCss { get; set; }

        [ClientPropertyName("highlightCss")]
        [ExtenderControlProperty()]
        public string HighlightCss { get; set; }

        [ClientPropertyName("rolloverCss")]
        [ExtenderControlProperty()]
        public string RolloverCss { get; set; }

        [ClientPropertyName("disableCss")]
        [ExtenderControlProperty()]
        public string DisableCss { get; set; }
        #endregion ClienetProperties
    }
}
