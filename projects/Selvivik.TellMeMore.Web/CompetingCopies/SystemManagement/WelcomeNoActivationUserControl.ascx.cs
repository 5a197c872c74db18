using System;
using Selvivik.TellMeMore.BusinessLayer;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.DataLayer;
using Selvivik.Common.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Welcome screen for a user which has no key of activation.
    /// </summary>
    public partial class WelcomeNoActivation : GenericUserControl
    {
        /// <summary>
        /// Set the contents of the page.
        /// </summary>
        protected override void ConfigureContent()
        {
            // The heading reuses the previous screen's title, and the introduction text is the
            // current step's title.
            lblPageTitle.Text = tmmEntryManager.PreviousScreenTitle;
            lblIntroductionText.Text = tmmEntryManager.Steps.Current.Title;
            // The course name is localized for the session culture, so the profile utilisation
            // course and its course must both be set before this step.
            lblCourseName.Text = tmmEntryManager.ProfileUtilisationCourse.Course.GetLocalizedDisplay(ResourceFilesType.TMMProducts,Session.LCID);
            btnCreate.Text = StringResourceManagementSystem.GetString(ResourceFilesType.TMMentry, 535, Session.LCID);
        }

        /// <summary>
        /// Manage the navigation between steps 
        /// </summary>
        /// <param name="sender">Object which sends an event</param>
        /// <param name="e">EventArgs</param>
        protected void btnCreateActiveProfile_Click(object sender, EventArgs e)
        {
            // Creating the profile is handed to the current step's Update, which also drives the
            // move to the next step.
            tmmEntryManager.Steps.Current.Update();
        }
    }
}
