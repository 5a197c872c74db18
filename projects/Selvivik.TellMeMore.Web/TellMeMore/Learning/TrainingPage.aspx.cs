using System;
using System.Configuration;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    /// <summary>
    /// The page of the guided mode: it hosts the learning path, the sequences and their activities
    /// (TrainingPageControl reads "type", "sid" and "lpId" from the query string).
    /// </summary>
    public class TrainingPage : BasePage
    {
        private readonly string ajaxId = "SpeechRecognitionBehavior1";

        protected global::System.Web.UI.WebControls.Panel upContainer;
        protected global::Selvivik.TellMeMore.Web.Learning.TrainingPageControl ActivityContainer;
        protected global::System.Web.UI.WebControls.PlaceHolder phActiviX;

        /// <summary>
        /// Inserts the recognition ActiveX where the browser hosts it.
        /// </summary>
        private void InsertActiveX(PlaceHolder phActiveXContainer)
        {
            string configure = ConfigurationManager.AppSettings["ApplicationExecution"].ToUpperInvariant();
            if ((String.Compare(configure, "READWRITESOLUTION", StringComparison.CurrentCulture) != 0)
                && (String.Compare(configure, "LANSOLUTION", StringComparison.CurrentCulture) != 0)
                && (String.Compare(configure, "READONLYSOLUTION", StringComparison.CurrentCulture) != 0)
                && (Request.Browser.Browser.Contains("IE")))
            {
                Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl recoActiveX = new Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl();
                recoActiveX.AjaxId = this.ajaxId;
                phActiveXContainer.Controls.Add(recoActiveX);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Dynamically insert activeX control and the beeping control in the common activeX control place
            InsertActiveX(this.phActiviX);
            Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl recoBeepCtrl = new Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl();
            recoBeepCtrl.AjaxId = this.ajaxId;
            this.phActiviX.Controls.Add(recoBeepCtrl);
        }
    }
}
