/*
 * Builds the language-choice step. It takes the title from the entry manager's current step,
 * labels and wires the validate button, and adds a course-list control built from the manager's
 * profile collection.
 */
using System.Web.UI;
using Selvivik.Common.Localization;
using Selvivik.Common;
using Selvivik.Common.CultureRelated;
using Selvivik.TellMeMore.BusinessLayer;
using Selvivik.TellMeMore.DataLayer;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.DiscoveryCoursesRelated;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Language choice control.
    /// </summary>
    public partial class LanguageChoice : GenericUserControl
    {
        #region Public properties
        /// <summary>
        /// Profile of the user
        /// </summary>
        public new TmpProfile Profile
        {
            // The cast throws InvalidCastException if the base profile is not a TmpProfile.
            get { return (TmpProfile)base.Profile; }
        }

        /// <summary>
        /// Sets the content of the page depending on the chosen step
        /// </summary>
        protected override void ConfigureContent()
        {
            lblTitle.Text = tmmEntryManager.Steps.Current.Title;
            btnValidate.Text = StringResourceManagementSystem.GetString(ResourceFilesType.TMMentry, 535, Session.LCID);
            // The script receives the button's client and unique IDs and the bubble's client ID.
            btnValidate.OnClientClick = "; " + JSControl.CallFunction("validateAndFilterSelectedCourseID", this.btnValidate.ClientID, this.btnValidate.UniqueID, this.displineBubble.ClientID);

            // The profile collection and the learning-language list built from it go to the new
            // control together.
            phCourseLanguageList.Controls.Add(new CoursePlusControl(tmmEntryManager.ProfileCollection, this.CodeLCID, LearningLanguageHelper.GetLearningLanguageList(this.tmmEntryManager.ProfileCollection)));
        }
        #endregion
    }
}
