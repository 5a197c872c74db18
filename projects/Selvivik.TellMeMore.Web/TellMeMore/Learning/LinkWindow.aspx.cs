/*
 * Hosts an activity in a pop-up window around TrainingPageControl and adds speech-recognition
 * client controls to it. On every load it puts two controls into phActiviX, both bound to the same
 * Ajax id. A beep control is always inserted, and a recognition ActiveX control only for Internet
 * Explorer outside the three listed execution modes. Before rendering, the page copies the
 * activity title and description from TrainingPageControl. ShowTitle yields a CSS display value
 * that hides the title for onboarding and placement activities.
 */
using System;
using System.Web.UI;
using System.Linq;
using System.Web.UI.WebControls;
using System.Configuration;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Types;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    /// <summary>
    /// This page is in charge of displaying activities in a pop-up window
    /// </summary>
    public partial class LinkWindow : BasePage
    {
        // Class variables
        private readonly string ajaxId = "SpeechRecognitionBehavior1";
        /// <summary>
        /// Alias for phActiviX, the placeholder that receives both dynamically added recognition
        /// controls.
        /// </summary>
        private PlaceHolder ActiveXControlContainer
        {
            get
            {
                return phActiviX;
            }
        }

        /// <summary>
        /// Gets the activity title.
        /// </summary>
        /// <value>The activity title.</value>
        public string ActivityTitle { get; set; }

        /// <summary>
        /// Gets the activity description.
        /// </summary>
        /// <value>The activity description.</value>
        public string ActivityDescription { get; set; }

        /// <summary>
        /// Gets the show title.
        /// </summary>
        /// <value>The show title.</value>
        public string ShowTitle
        {
            get
            {
                // The title can be hidden only when the training control implements
                // IDynamicControlLoader and was started with a StartActivityParameter.
                IDynamicControlLoader controlLoader = TrainingPageControl as IDynamicControlLoader;

                if (controlLoader != null)
                {
                    StartActivityParameter parameter = controlLoader.DynamicControlLoaderParameter.Tag as StartActivityParameter;

                    // Each side of the || repeats the null check, so a missing parameter never
                    // reaches Context. OnboardingLesson and Placement give none; anything else
                    // gives block.
                    if (parameter != null && parameter.Context.ActivityType == ActivityType.OnboardingLesson ||
                        parameter != null && parameter.Context.ActivityType == ActivityType.Placement)
                    {
                        return "none";
                    }
                }

                return "block";
            }
        }

        /// <summary>
        /// Inserts the active X.
        /// </summary>
        /// <param name="phActiveXContainer">The ph active X container.</param>
        private void InsertActiveX(PlaceHolder phActiveXContainer)
        {
            // ApplicationExecution is upper-cased so the comparisons below ignore the case of the
            // configured value.
            string configure = ConfigurationManager.AppSettings["ApplicationExecution"].ToUpperInvariant();
            // The ActiveX control is added only when the mode is none of READWRITESOLUTION,
            // LANSOLUTION or READONLYSOLUTION and the browser name contains IE. Otherwise only the
            // beep control is inserted.
            if ((String.Compare(configure, "READWRITESOLUTION", StringComparison.CurrentCulture) != 0)
                && (String.Compare(configure, "LANSOLUTION", StringComparison.CurrentCulture) != 0)
                && (String.Compare(configure, "READONLYSOLUTION", StringComparison.CurrentCulture) != 0)
                && (Request.Browser.Browser.Contains("IE")))
            {
                Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl recoActiveX = new Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl();
                // Sharing ajaxId with the beep control ties both controls to the same client
                // behavior id.
                recoActiveX.AjaxId = this.ajaxId;
                phActiveXContainer.Controls.Add(recoActiveX);
            }
        }

        /// <summary>
        /// Inserts the reco beep.
        /// </summary>
        /// <param name="phActiveXContainer">The ph active X container.</param>
        private void InsertRecoBeep(PlaceHolder phActiveXContainer)
        {
            Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl recoBeepCtrl = new Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl();
            recoBeepCtrl.AjaxId = this.ajaxId;
            phActiveXContainer.Controls.Add(recoBeepCtrl);
        }

        /// <summary>
        /// Registers the active X control.
        /// </summary>
        private void RegisterActiveXControl()
        {
            //Dynamically insert activeX control in the common activeX control place
            InsertActiveX(this.ActiveXControlContainer);

            // Dynamically insert the beeping control
            InsertRecoBeep(this.ActiveXControlContainer);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base load runs first, then the controls are added on every request, postbacks
            // included. Dynamically created controls must be recreated each time to take part in
            // the page lifecycle.
            base.OnLoad(e);

            this.RegisterActiveXControl();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Copied at PreRender, after the load and postback event stages, so the page exposes
            // the title and description as TrainingPageControl holds them by then.
            this.ActivityTitle = this.TrainingPageControl.ActivityTitle;
            this.ActivityDescription = this.TrainingPageControl.ActivityDescription;
        }

        /// <summary>
        /// Maps the client property.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="clientProperty">The client property.</param>
        /// <param name="serverObject">The server object.</param>
        /// <param name="serverProperty">The server property.</param>
        /// <param name="clientPropertyOwnerType">Type of the client property owner.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        public void MapClientProperty(string clientId, string clientProperty, Control serverObject, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool readOnly)
        {
        }

        /// <summary>
        /// Updates the client property map value.
        /// </summary>
        /// <param name="control">The control.</param>
        public void UpdateClientPropertyMapValue(Control control)
        {
        }
    }
}
