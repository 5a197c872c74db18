/*
 * Base for sub-activity controls that use speech recognition. It picks how recognition runs from
 * the ApplicationExecution app setting and the requesting browser, and it lets server code push a
 * message to the client-side recognition behaviour through a registered script block.
 */
using System;
using System.Web;

using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using System.Configuration;

namespace Selvivik.TellMeMore.Web.Common
{
    public class SpeechRecoSubActivityControlBase<TSubActivity> : SubActivityControlBase<TSubActivity>
        where TSubActivity : Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity
    {
        #region Protected field
        protected readonly string VocabularySeparator = "!---!";
        #endregion

        #region Public property
        public RecoModes SpeechRecognitionMode
        {
            get { return this.DefineRecoMode(); }
        }
        #endregion

        #region Private method

        private RecoModes DefineRecoMode()
        {
            RecoModes recoMode = RecoModes.NotSet;

            // The ApplicationExecution setting must exist, because it is upper-cased before any
            // comparison; the mode is recomputed on every read of SpeechRecognitionMode.
            string appExecutionMode = ConfigurationManager.AppSettings["ApplicationExecution"].ToUpperInvariant();

            if (string.Compare(appExecutionMode, "READWRITESOLUTION", StringComparison.CurrentCulture) == 0
                || string.Compare(appExecutionMode, "LANSOLUTION", StringComparison.CurrentCulture) == 0
                || string.Compare(appExecutionMode, "READONLYSOLUTION", StringComparison.CurrentCulture) == 0)
            {
                recoMode = RecoModes.Dll;
            }
            else if (Request.Browser.Browser.Contains("IE"))
            {
                recoMode = RecoModes.ActiveX;
            }
            else
            {
                recoMode = RecoModes.Server;
            }

            return recoMode;
        }

        #endregion

        #region Public method
        public void DisplayMessageOnRecoComponent(string message)
        {
            // Ensure to remove `'` from displayed string to prevent any issue
            string script = "speech = $find('SpeechRecognitionBehavior1'); if (speech != null) speech.messagingCustomMessage('" + HttpUtility.JavaScriptStringEncode(message.Replace("'", "")) + "');";
            // The key MessageReco means ScriptManager keeps only the first block registered under
            // it for this page type in one request; message must not be null, since Replace is
            // called on it.
            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "MessageReco", script, true);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
