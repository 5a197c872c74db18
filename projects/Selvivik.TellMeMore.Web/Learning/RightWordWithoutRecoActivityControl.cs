/*
 * Activity page for right-word exercises without speech recognition. InitControlProperties sets up
 * the title, the toolbar tools, the sound player script and the sub-activity container, and allows
 * all sub-activities on one page. When the base class reports the activity data, the instructions,
 * help texts and primary grammar links are filled. When sub-activity data arrives, each
 * sub-activity control is reloaded with the matching data item.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithoutReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;


namespace Selvivik.TellMeMore.Web.Learning
{
    public class RightWordWithoutRecoActivityControl : ActivityControl<BpRightWordWithoutReco, ActivityRightWordWithoutReco, SubActivityRightWordWithoutReco>
    {
        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
        protected SelvivikLabel lblTitle;
        protected Toolbar tmmHeaderToolBar;
        protected System.Web.UI.WebControls.Label lblInstructions;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        /// <summary>
        /// Virtual path of the user control created for each sub-activity.
        /// </summary>
        private const string CONTROL_VPATH_RIGHTWORD_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/RightWord/RightWordWithoutRecoSubActivityControl.ascx";

        /// <summary>
        /// Holds the title of the first primary link found; set in BindPrimaryLinks.
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;

        protected System.Web.UI.WebControls.Panel pnlSubActivity;

        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        public Toolbar Toolbar { get { return tmmHeaderToolBar; } }
        #region

        /// <summary>
        /// Keeps only the links whose level is Primary. The title comes from the first of those
        /// with a non-empty title, as long as no title was set before, and is then handed to the
        /// grammar links control.
        /// </summary>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> primaryLinks = new Collection<Link>();
            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(link);

                    if (PrimaryLinkTitle == string.Empty || PrimaryLinkTitle == null)
                    {
                        PrimaryLinkTitle = link.Title;
                    }
                }
            }

            primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        #endregion

        /// <summary>
        /// Runs during base.InitControlProperties setup, before the activity data is loaded.
        /// </summary>
        private void InitControlPropertiesInternal()
        {
            string resourceString = LocalizationUtility.GetResourceString("STR_RIGHT_WORD");
            this.ActivityTitle = resourceString;
            lblTitle.Text = resourceString;

            SubActivityVirtualPath = CONTROL_VPATH_RIGHTWORD_SUBACTIVITY;
            CurrentSubActivityIndex = 0;

            // Both per-page limits equal SubActivityCount, so every sub-activity and its control
            // go on a single page.
            MaxSubActivityDataNumberPerPage = SubActivityCount;

            MaxSubActivityControlNumberPerPage = SubActivityCount;

            SubActivityContainer = pnlSubActivity;

            // The extender is created here so that primaryGrammarLinks can use its BehaviorID a
            // few steps later.
            ActivityExtender = new ActivityExtender();
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

            RegisterSoundJS();

            // primary Grammar Links
            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            primaryGrammarLinks.ActivityExtenderId = this.ActivityExtender.BehaviorID;

            // right panel tools items
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            // Conjugation, grammar, pronunciation and play-sound are the toolbar tools made
            // visible here.
            tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            //ACTIVITY INFOS
            activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Copies the activity's instruction texts into the instructions label and the screen
        /// helper tip.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityRightWordWithoutReco activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        private void RegisterSoundJS()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            string scriptForSoundFilePath = String.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // The "N" GUID format gives each registration its own key.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString("N"), scriptForSoundFilePath, true);
        }

        /// <summary>
        /// Reloads only the first sub-activity control, whatever data item it is given.
        /// </summary>
        private void LoadSubActivityData(SubActivityRightWordWithoutReco subActivity)
        {
            (SubActivityControls[0] as RightWordWithoutRecoSubActivityControl).LoadControlsAgain(subActivity);
        }

        private void LoadSubActivityData()
        {
            // Picks the stored data item at CurrentSubActivityIndex; a missing key makes the
            // dictionary lookup throw.
            LoadSubActivityData(GetSubActivityData()[CurrentSubActivityIndex]);
        }

        #region protected members
        private void InitControlAccordingActivityData(ActivityRightWordWithoutReco data)
        {
            SetHelpInfoOnScreen(data);
            BindPrimaryLinks(data.Links);
        }

        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Set after the base setup and before the internal setup runs.
            this.LoadsSubActivitiesOnEachLoad = true;
            InitControlPropertiesInternal();
        }

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityRightWordWithoutReco> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            // The base handler runs first, and then the page is filled from the loaded activity.
            InitControlAccordingActivityData(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityRightWordWithoutReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Controls and data items are matched by position, so there must be at least as many
            // data items as controls.
            int count = e.SubActivityControls.Count;
            for (int i = 0; i < count; i++)
            {
                RightWordWithoutRecoSubActivityControl subActivityControl = e.SubActivityControls[i] as RightWordWithoutRecoSubActivityControl;
                // The controls were loaded before their data (ActivityControl.OnLoad): they are loaded again with it.
                subActivityControl.LoadControlsAgain(e.SubActivityDataCollection[i]);
            }
        }
        #endregion


    }

}
