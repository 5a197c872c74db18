/*
 * Builds the PDA export progress panel: a stop button that closes the dialog through the client
 * component, and an explanation paragraph that embeds a link to the PDA export help document.
 * OnInit sets all of this on every request, and no data binding takes place. The sequence ids
 * posted in the form field ids are passed to the client script under the same name.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.Script.Serialization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Navigation;

namespace Selvivik.TellMeMore.Web.Learning
{
    [AjaxControlToolkit.ClientScriptResource("Selvivik.Web.WebControls.PDA", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.AudioAndPDAExports.Script.GuidedModeAudioAndPDA.js")]
    public class PDA : ExportsBaseScriptUserControl
    {
        #region Controls
        protected Localize locDescription;
        protected Localize locExplanationTitle;
        protected Localize locExplanationText;
        protected SelvivikButton tmmStop;
        #endregion

         private void InitControlProperties()
        {
            // The description is cleared on every request, which overrides any markup text.
            this.locDescription.Text = "";

            //buttons
            tmmStop.SetText(LocalizationUtility.GetResourceString("STR_STOP_EXPORT_BUTTON"));
            // Stop calls closeDialogue on the client component found by ClientID, and the button
            // starts inactive.
            tmmStop.SetNavigateHref(String.Format(System.Globalization.CultureInfo.InstalledUICulture, @"javascript:$find('{0}').closeDialogue()", ClientID));
            tmmStop.SetInactiveCssClass("button");
            tmmStop.SetActive(false);
    
            // Information

            locExplanationTitle.Text = LocalizationUtility.GetResourceString("STR_PDA_EXPORT_DATA_EXPLANATION_TITLE");
            // The anchor opens the help document in a new window and carries a fixed id. Its
            // address and link text are assembled here as raw HTML.
            string linkHtml = String.Format(System.Globalization.CultureInfo.CurrentUICulture, "<a target='_blank' rel='pdf' href='{0}' id='SelvivikTellMeMoreLinkID'>{1}</a>", CommonUtility.GetDocumentationUrl(Selvivik.TellMeMore.BusinessData.Product.DocumentationType.HelpOnPdaExport), LocalizationUtility.GetResourceString("STR_PDA_EXPORT_DATA_EXPLANATION_LINK"));
            // The resource text must contain a {0} placeholder, which receives the whole anchor.
            // Any other brace in that text would make String.Format throw FormatException.
            locExplanationText.Text = String.Format(
                  System.Globalization.CultureInfo.CurrentUICulture, 
                  LocalizationUtility.GetResourceString("STR_PDA_EXPORT_DATA_EXPLANATION_TEXT"),
                  linkHtml
                  );
        }

        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("ids")]
        public string SequenceIds { get { return Request.Form["ids"]; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            this.InitControlProperties();
        }
    }
}
