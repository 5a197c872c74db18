/*
 * Code-behind for a toolbar user control. On load it sets up colours and controls unless the
 * session's page status says the control is not to be refreshed. Each button handler traces the
 * action, opens a popup, then records the popup as opened and locks the control. The popups are
 * handed PageStatus.UserControlNotRefreshed, the same value Page_Load checks before
 * reinitialising. Every handler catches any exception, logs only its message and does not rethrow,
 * and the click handlers refresh the AJAX control afterwards whether or not an error occurred.
 */
using System;
using System.Collections.Generic;
using SelsaRix.Web.Trace;

using Selvivik.TellMeMore.Engine.Error;
using Selvivik.TellMeMore.Web.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
	public partial class Toolbar : BaseToolbar
	{
		#region Protected methods

		#region Page Event Handlers

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Initialisation is skipped entirely when the status is UserControlNotRefreshed;
                // any other status rebuilds the colours and toolbar controls on each load.
                if (ApplicationInstance.GetTmmSession().PageSessionStatus != Session.PageStatus.UserControlNotRefreshed)
                {
                    this.InitControlColors();
                    this.InitToolbarControls();
                    // Only the TrainingAbout page additionally sets the page status to true, and
                    // only after the controls have been initialised.
                    if (PageManager.GetCurrentApplicationPage() == Common.AppPage.TrainingAbout)
                    {
                        this.SetPageStatus(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

		#endregion	// Page Event Handlers

		#region User Control Events Handlers

        /// <summary>
        /// PedagogicalToolsClickHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PedagogicalToolsClickHandler(object sender, EventArgs e)
        {
            try
            {
                this.TraceAction();

                ApplicationInstance.OpenPopUp(Common.AppPopUp.PedagogicalTools, new KeyValuePair<string, object>(Common.PopUpWindowSettings.PageSessionStatus, Session.PageStatus.UserControlNotRefreshed), true);
                // Popup state and lock are set only after OpenPopUp returns; if it throws, neither
                // is recorded, yet the refresh below still runs.
                this.SetPopupStatus(Session.PopupStatus.Opened);
                this.SetUserControlLockStatus(Session.UserControlLockStatus.Locked);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
            // Kept outside the try so the control is refreshed even when opening the popup failed.
            this.RefreshAJAXControl();
        }

        /// <summary>
        /// TranslationClickHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TranslationClickHandler(object sender, EventArgs e)
        {
            try
            {
                this.TraceAction();

                ApplicationInstance.OpenPopUp(Common.AppPopUp.Translation, new KeyValuePair<string, object>(Common.PopUpWindowSettings.PageSessionStatus, Session.PageStatus.UserControlNotRefreshed), true);
                this.SetPopupStatus(Session.PopupStatus.Opened);
                this.SetUserControlLockStatus(Session.UserControlLockStatus.Locked);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
            this.RefreshAJAXControl();
        }

        /// <summary>
        /// SoundsClickHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SoundsClickHandler(object sender, EventArgs e)
        {
            try
            {
                this.TraceAction();

                bool result;

                // With sound disabled, a click only switches sound on: it toggles the script
                // control, enables its arrow, sets the session flag and saves the personal sound
                // settings. Later clicks, with the flag already true, open the sound settings
                // popup instead.
                if (ApplicationInstance.GetTmmSession().SoundSettingsEnableDisable == false)
                {
                    tmmScript.Switch();
                    tmmScriptArrow.Enable();
                    ApplicationInstance.GetTmmSession().SoundSettingsEnableDisable = true;
                    // Runs after the session flag is set, so if this call throws, the flag stays
                    // true and the error is only logged.
                    PersonalSettingsManager.UpdateUserSoundPersonalSettings(typeof(Toolbar));
                }
                else
                {
                    // Unlike the other handlers, this uses the OpenPopUp overload with an out bool
                    // instead of a trailing true argument.
                    ApplicationInstance.OpenPopUp(Common.AppPopUp.SoundSettings, new KeyValuePair<string, object>(Common.PopUpWindowSettings.PageSessionStatus, Session.PageStatus.UserControlNotRefreshed), out result);
                    this.SetPopupStatus(Session.PopupStatus.Opened);
                    this.SetUserControlLockStatus(Session.UserControlLockStatus.Locked);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }

            this.RefreshAJAXControl();
        }

        /// <summary>
        /// VideoSupportClickHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void VideoSupportClickHandler(object sender, EventArgs e)
        {
            try
            {
                this.TraceAction();

                ApplicationInstance.OpenPopUp(Common.AppPopUp.VideoSupport, new KeyValuePair<string, object>(Common.PopUpWindowSettings.PageSessionStatus, Session.PageStatus.UserControlNotRefreshed), true);
                this.SetPopupStatus(Session.PopupStatus.Opened);
                this.SetUserControlLockStatus(Session.UserControlLockStatus.Locked);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
            this.RefreshAJAXControl();
        }
		#endregion	// User Control Events Handlers
		#endregion	// Protected methods

	}
}
