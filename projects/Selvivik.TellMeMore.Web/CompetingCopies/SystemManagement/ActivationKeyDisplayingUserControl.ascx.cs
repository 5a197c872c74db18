using System;
using Selvivik.TellMeMore.BusinessLayer;
using Selvivik.TellMeMore.Web.Common;
using DB = Selvivik.TellMeMore.DataLayer;
using Selvivik.Common.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Displays the activation key
    /// </summary>
    public partial class ActivationKeyDisplayingUserControl : GenericUserControl
    {
        /// <summary>
        /// Sets the content of the page depending on the chosen step
        /// </summary>
        protected override void ConfigureContent()
        {
            // The page title comes from the previous screen, while the content title is the
            // current step's own title.
            lblTitle.Text = tmmEntryManager.PreviousScreenTitle;
            lblContentTitle.Text = tmmEntryManager.Steps.Current.Title;
            // Dereferenced without a check, so a licence key must already be set on the manager
            // before this step is shown.
            lblLicenceKey.Text = tmmEntryManager.LicenceKey.ToString();
            lblUserEmail.Text = Profile.User.ClearEmail;
            lblPDFAccess.Text = StringResourceManagementSystem.GetString(ResourceFilesType.TMMentry, 290, Session.LCID);
            // Cancel is hidden on this step; only the previous and next buttons are offered.
            btnCancel.Visible = false;
            btnPrious.Text = StringResourceManagementSystem.GetString(ResourceFilesType.TMMentry, 117, Session.LCID);
            btnNext.Text = StringResourceManagementSystem.GetString(ResourceFilesType.TMMentry, 118, Session.LCID);
        }

        /// <summary>
        /// Manage the navigation between steps 
        /// </summary>
        /// <param name="sender">Control which sends an event</param>
        /// <param name="e">EventArgs</param>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            // Navigation is left to the current step, which decides what follows when it is
            // updated.
            tmmEntryManager.Steps.Current.Update();
        }
    }
}
