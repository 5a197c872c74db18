using System;
using System.Web.UI;
using Selvivik.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.DataAccess;
using System.Configuration;

namespace Selvivik.TellMeMore.Web.Learning
{   
    /// <summary>
    /// This page is called by any basic activity
    /// </summary>
    public class ActivityPage : BasePage
    {
		private const string _pageStateKey = "myPageState";

		#region Private Members
		/// <summary>
		/// Name of the processor AJAX control, which hosts the speech regocnition internally.
		/// </summary>
		private readonly string ajaxId = "SpeechRecognitionBehavior1";
		#endregion

		protected Panel upContainer;
		protected Label Label1;
		#region Page Controls		
		protected PlaceHolder phActiviX;

		#endregion



		#region Properties
		/// <summary>
		/// Property for the activeX container.
		/// </summary>
		private PlaceHolder ActiveXControlContainer
		{
			get 
			{
				return this.phActiviX;
			}
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Instantiates and registers the ActiveX on the page.
		/// </summary>
		/// <param name="phActiveXContainer">The PlaceHolder which will contains the ActiveX.</param>
		private void InsertActiveX(PlaceHolder phActiveXContainer)
		{
			// The indexer returns null when the ApplicationExecution setting is absent, so this
			// line then throws a NullReferenceException.
			string applicationExecutionValue = ConfigurationManager.AppSettings["ApplicationExecution"].ToUpperInvariant();

			// If is not IE, reco active-X CANNOT BE called
			if (string.Compare(applicationExecutionValue, "READWRITESOLUTION", StringComparison.CurrentCulture) != 0
				&& string.Compare(applicationExecutionValue, "LANSOLUTION", StringComparison.CurrentCulture) != 0
				&& string.Compare(applicationExecutionValue, "READONLYSOLUTION", StringComparison.CurrentCulture) != 0
				&& this.Request.Browser.Browser.Contains("IE"))
			{
				// This AjaxId has to match the AJAX behaviour that hosts the speech recognition,
				// so that the control can reach it.
				RecoActiveXCtrl theActiveX = new RecoActiveXCtrl();
				theActiveX.AjaxId = this.ajaxId;
				phActiveXContainer.Controls.Add(theActiveX);
			}
		}

		/// <summary>
		/// Instantiates and registers the RecoBeep on the page.
		/// </summary>
		/// <param name="phActiveXContainer">The PlaceHolder which will contains the ActiveX.</param>
		private void InsertRecoBeep(PlaceHolder phActiveXContainer)
		{
			// beep can be played without reco active x - don't check anymore if active x is present
			RecoBeepCtrl theBeep = new RecoBeepCtrl();
			// The beep shares the same AjaxId as the recognition control, so both talk to the same
			// behaviour.
			theBeep.AjaxId = this.ajaxId;
			phActiveXContainer.Controls.Add(theBeep);
		}

		/// <summary>
		/// Instantiates and registers the ActiveX on the page.
		/// </summary>
		private void RegisterActiveXControl()
		{
			// The recognition control is added before the beep, so when both are present they
			// appear in that order inside the placeholder.
			this.InsertActiveX(this.ActiveXControlContainer);
			this.InsertRecoBeep(this.ActiveXControlContainer);
		}

		
		/// <summary>
		/// Hide language switch bar
		/// </summary>
		private void HideLanguageSwitchBar()
		{
			((DefaultMasterPage)this.Page.Master).HideLanguageSwitchBar();
		}
		#endregion			


		#region Public Methods
		#endregion

		#region System Events

		/// <summary>
		/// Controls are added during Load, so they are rebuilt on every request, postbacks
		/// included.
		/// </summary>
		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);           
            this.RegisterActiveXControl();
			// This cast throws InvalidCastException under any master that is not a
			// DefaultMasterPage, unlike the IMasterPage check used on the other pages.
			HideLanguageSwitchBar();
			Label1.Text = DateTime.Now.ToString();

        }

		protected void Button1_Click(object sender, EventArgs e)
		{
			
		}
		#endregion

		#region IPageProperty Members


		public void MapClientProperty(string clientId, string clientProperty, System.Web.UI.Control serverObject, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool readOnly)
		{
		}

		public void UpdateClientPropertyMapValue(System.Web.UI.Control control)
		{
		}

		#endregion
	}


}
