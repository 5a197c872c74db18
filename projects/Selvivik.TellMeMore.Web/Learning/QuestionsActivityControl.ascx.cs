using System;
using System.Collections.Generic;
using System.Web;

using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Represent a question active control.
    /// </summary>
    public partial class QuestionsActivityControl :
         ActivityControl<BpQuestion, ActivityQuestion, SubActivityQuestion>
    {
        #region Variables.

        /// <summary>
        /// The sub activity path.
        /// </summary>
        private const string SUBACTIVITY_PATH =
                "~/Objects/UserControls/Learning/Training/VideoQuestions/Questions/QuestionsSubActivity.ascx";

        /// <summary>
        /// Button CSS define
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(SubActivityQuestion activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Initial control properties.
        /// </summary>
        private void InitialControlCustom()
        {
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_QUESTIONNAIRE");

            // init the sub activity properties.
            SubActivityVirtualPath = SUBACTIVITY_PATH;
            CurrentSubActivityIndex = 0;
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            MaxSubActivityControlNumberPerPage = SubActivityCount;
            LoadsSubActivitiesOnEachLoad = true;
            SubActivityContainer = pnlSubActivity;

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
        }

        /// <summary>
        /// Video supports the click.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument</param>
        private void VideoSupport_Click(object sender, EventArgs e)
        { }

        #endregion

        #region Override Method
        /// <summary>
        /// Init the control properties. 
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            InitialControlCustom();

            ActivityExtender = new ActivityExtender();

            activityInformation.ActivityControl = this;
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_QUESTIONNAIRE");
        }
     
        /// <summary>
        /// Handles the Click event of the LinkButtonNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LinkButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                //Deal next button.
                NextInstance();
            }
            catch (Selvivik.Web.PresentationException ex)
			{
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the TmmDiffrent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void TmmDiffrent_Click(object sender, EventArgs e)
        {
            try
            {
                //Deal different activity button.
                NextDifferentActivity();
            }
            catch (Selvivik.Web.PresentationException ex)
			{
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// the control active data after loading.
        /// </summary>
        /// <param name="control">the recordedControl</param>
        /// <param name="e">LoadActivityDataEventArgs</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityQuestion> e)
        {
            base.OnActivityDataLoaded(control, e);
        }

        /// <summary>
        /// Called when subactivity data loaded.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the data.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityQuestion> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Load all subactivity data.
            for (int i = 0; i < e.SubActivityControls.Count; i++)
            {
                // A control of another type is skipped for data loading. The code further down
                // still reads sc, and so fails on null.
                QuestionsSubActivity sc = e.SubActivityControls[i] as QuestionsSubActivity;

                if (sc != null)
                {
                    SubActivityQuestion saCode = e.SubActivityDataCollection[i];

                    sc.LoadData(saCode);
                    // its proposals are built from the data (its first LoadControls ran before them)
                    sc.LoadControls();

                    // A sub-activity without a reference video removes the VideoSupport toolbar
                    // button for the whole activity. With several sub-activities, one missing link
                    // is enough to remove it.
                    if(saCode.LinkToReferenceVideo == null)
                    {
                        tmmToolbar.Buttons.Remove(ToolbarButtonType.VideoSupport);
                    }                  
                }

                // Instructions are set per sub-activity. With several, the last one's instructions
                // remain on screen.
                SetHelpInfoOnScreen(e.SubActivityDataCollection[i]);

                
                //Enable 'VideoSupport' button;   
                string javaScript = string.Format("javascript:$find('{0}').goVedioSupport({1});", sc.ClientID, "123");

                // Shown again for every sub-activity, even when the button was removed above, and
                // the last sub-activity's script wins.
                tmmToolbar.VideoSupportMenuItems.FullVideo.Visible = true;
                tmmToolbar.VideoSupportMenuItems.FullVideo.ClientClickedJSFunction = javaScript;
                tmmToolbar.VideoSupport.Href = javaScript;
            }

        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            //Set activity title client id.
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
        }

        #endregion
    }
}
