/*
 * Hosts two information dialogs for speech-recognition errors: one for a general error and one for
 * a microphone error. On load both dialogs are added as children with fixed IDs, a shared CSS
 * class, localized text and a localized OK button caption. Their ClientIDs are exposed as extender
 * properties and passed to the client behavior when the script descriptors are registered at
 * pre-render, so the script can find and show the dialogs.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox",
    "Selvivik.TellMeMore.WebControls.Learning.Common.SpeechRecoMessageBox.Script.SpeechRecoMessageBox.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.SpeechRecoMessageBox.Html.SpeechRecoMessageBox.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:SpeechRecoMessageBox ID=\"\" runat=\"server\"> </{0}:SpeechRecoMessageBox>")]    
    public class SpeechRecoMessageBox : AjaxScriptControlBase
    {

        #region constant

        /// <summary>
        /// Both dialogs share one CSS class. The fixed IDs keep the dialogs' ClientIDs the same on
        /// every request.
        /// </summary>
        private const string CssPopWindow = "windowValidation";
        private const string UnintendedErrorBoxId = "UnintendedError";
        private const string MicroErrorBoxId = "MicroError";

        #endregion

        #region dca
        private readonly DialogueWindowInformationControl _speechRecognitionErrorMessageBox = new DialogueWindowInformationControl();
        private readonly DialogueWindowInformationControl _speechRecognitionMicroErrorMessageBox = new DialogueWindowInformationControl();
        #endregion

        #region constructor
        public SpeechRecoMessageBox()
        {

        }
        #endregion

        #region properties

        public DialogueWindowInformationControl UnintendedErrorMessageBox
        {
            get
            {
                return _speechRecognitionErrorMessageBox;
            }
        }

        public DialogueWindowInformationControl MicroErrorMessageBox
        {
            get
            {
                return _speechRecognitionMicroErrorMessageBox;
            }
        }

        /// <summary>
        /// Sent to the client behavior as unintendedErrorMessageBoxId so the script can locate the
        /// general-error dialog.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("unintendedErrorMessageBoxId")]
        public string UnintendedErrorMessageBoxId
        {
            get
            {
                return UnintendedErrorMessageBox.ClientID;

            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("microErrorMessageBoxId")]
        public string MicroErrorMessageBoxId
        {
            get
            {
                return MicroErrorMessageBox.ClientID;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Runs on every load and adds the two dialogs in a fixed order: the general-error dialog
        /// first, then the microphone-error dialog.
        /// </summary>
        private void InitControProperies()
        {
            Controls.Add(_speechRecognitionErrorMessageBox);
            _speechRecognitionErrorMessageBox.ID = UnintendedErrorBoxId;
            _speechRecognitionErrorMessageBox.CssClass = SpeechRecoMessageBox.CssPopWindow;
            _speechRecognitionErrorMessageBox.Text = LocalizationUtility.GetResourceString("STR_RECO_UNINDENTIFIED_ERROR_Text");
            _speechRecognitionErrorMessageBox.OkButtonText = LocalizationUtility.GetResourceString("STR_OK"); 

            Controls.Add(_speechRecognitionMicroErrorMessageBox);
            _speechRecognitionMicroErrorMessageBox.ID = MicroErrorBoxId;
            _speechRecognitionMicroErrorMessageBox.CssClass = SpeechRecoMessageBox.CssPopWindow;
            _speechRecognitionMicroErrorMessageBox.Text = LocalizationUtility.GetResourceString("STR_RECO_ERROR_MICRO_MESSAGE");
            _speechRecognitionMicroErrorMessageBox.OkButtonText = LocalizationUtility.GetResourceString("STR_OK"); 
        }

        #endregion

        #region override methods

        /// <summary>
        /// The children are built in OnLoad, so their ClientIDs are in place by the time
        /// OnPreRender registers the descriptors.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitControProperies();
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registers the script descriptors so the client behavior is created with the two
            // dialog ids.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        #endregion




      
    }
}
