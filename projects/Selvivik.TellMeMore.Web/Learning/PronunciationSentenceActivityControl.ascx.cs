/*
 * Hosts a pronunciation sentence activity page on top of the generic ActivityControl base.
 * InitControlProperties tells the base which user control to load for each sub-activity, where to
 * place it and that one item goes on each page, and it also sets the title and toolbar.
 * LoadControls then applies the recognition language and passes the title's client id to the
 * extender created during initialisation, so initialisation must run first. Data-loaded callbacks
 * fill the instruction help and hand each loaded data item to its matching sub-activity control.
 * The Next button or menu item advances to the next instance.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;

    public class PronunciationSentenceActivityControl : ActivityControl<
        BpPronunciationSentence,
        ActivityPronunciationSentence,
        SubActivityPronunciationSentence>
    {
        #region Constants

        /// <summary>
        /// Both the data items and the control slots per page are set from this, so each page shows
        /// a single sub-activity.
        /// </summary>
        private const int MAX_SUBACTIVITY_NUMBER_PER_PAGE = 1;

        private struct ObjectIdPrefix
        {
            public const string CurrentSubActivityIndex = "ps";
        }

        private const string ScreenHelperClass = "screenHelper";
        private const string TooltipOnButtonClass = "tooltipOnButton";

        private const string SUBACTIVITY_PATH =
            "~/Objects/UserControls/Learning/Training/PronunciationSentence/PronunciationSentenceSubActivityControl.ascx";

        private const string TRAINING_HOME_PAGE_URL =
          "~/TellMeMore/Learning/TrainingPage.aspx";

        #endregion

        protected TooltipControl tootipOnButton;
        protected Label lblTitle;
        protected Toolbar tmmToolbar;
        protected SelvivikLabel tmmMessage;
        protected Label lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;

        private const string MenuItemNextExercise = "MenuItemNextExercise";
        private const string MenuItemNextDifferentActivity =
                    "MenuItemNextDifferentActivity";

        /// <summary>
        /// Copies the activity's instruction into the instruction label and the screen helper's tip
        /// fields; the helper's own caption is a fixed localized resource.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityPronunciationSentence activity)
        {
            Instruction instruction = activity.Instruction;

            this.lblInstruction.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString(
                    "STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// The master page, when present, must be a DefaultMasterPage, because the direct cast
        /// throws otherwise; with no master the discipline is not set.
        /// </summary>
        private void RecoSetting()
        {
            DefaultMasterPage originalPage =
                (DefaultMasterPage)this.Page.Master;

            if (originalPage != null)
            {
                originalPage.DefineCurrentDiscipline(this.RecoLanguageId);
            }
        }

        #region Controls events methods

        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            base.SubActivityVirtualPath = SUBACTIVITY_PATH;

            base.SubActivityContainer = this.pnlSubActivity;

            base.MaxSubActivityDataNumberPerPage = MAX_SUBACTIVITY_NUMBER_PER_PAGE;
            // Data and control counts per page are kept equal, which OnSubActivityDataLoaded
            // relies on when it indexes both collections with the same counter.
            base.MaxSubActivityControlNumberPerPage =
                base.MaxSubActivityDataNumberPerPage;

            // Created here because LoadControls later writes the title's client id into it.
            base.ActivityExtender = new ActivityExtender();

            string str_title =
                LocalizationUtility.GetResourceString(
                "STR_PRONONCIATION_PHRASES");

            this.lblTitle.Text = str_title;
            this.ActivityTitle = str_title;

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = false;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            activityInformation.ActivityControl = this;
        }

        public override void LoadControls()
        {
            base.LoadControls();
            this.RecoSetting();

            // ClientID is read after base.LoadControls, and it goes to the extender set up in
            // InitControlProperties.
            base.ActivityExtender.ActivityTitleClientId =
                lblTitle.ClientID;
        }

        public void NavigateNextSubActivity()
        {
            base.NextInstance();
        }

        public string ActivityInformationAreaId
        {
            get
            {
                return this.activityInformation.ClientID;
            }
        }

        /// <summary>
        /// Backed by the same label that SetHelpInfoOnScreen fills, so setting this replaces the
        /// instruction text shown.
        /// </summary>
        public override string ActivityDescription
        {
            get
            {
                return lblInstruction.Text;
            }
            set
            {
                lblInstruction.Text = value;
            }
        }

        public override void OnActivityDataLoaded(
            object activityControl,
            LoadActivityDataEventArgs<ActivityPronunciationSentence> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(
            object sender,
            SubActivityDataLoadedEventArgs
            <SubActivityPronunciationSentence> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Data item i goes to control i. The cast throws if the base loaded a different
            // control type, and there must be at least as many controls as data items.
            for (int i = 0; i < e.SubActivityDataCollection.Count; ++i)
            {
                PronunciationSentenceSubActivityControl subActivityControl =
                        (PronunciationSentenceSubActivityControl)
                        e.SubActivityControls[i];

                subActivityControl.LoadData(
                        e.SubActivityDataCollection[i]);
            }
        }

        /// <summary>
        /// Link mode hides the title, instruction, helper and toolbar, and it turns off contextual
        /// help on words.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            base.SetLinkModePresentation();
            this.lblTitle.Visible = false;
            this.lblInstruction.Visible = false;
            this.screenHelper.Visible = false;
            this.tmmToolbar.Visible = false;
            this.tmmToolbar.DisableContextualHelpOnWord = true;
        }

        #endregion

        #region Controls handling events

        protected void btnNext_Click(object sender, System.EventArgs e)
        {
            this.NavigateNextSubActivity();
        }

        protected void NavigationMenu_ItemClicked(
            object sender,
            PopupMenuClickedEventArgs e)
        {
            // Only the next-exercise item is handled; any other item id, including
            // MenuItemNextDifferentActivity, does nothing here.
            if (e.ClickedItem.Id.Equals(MenuItemNextExercise))
            {
                this.NavigateNextSubActivity();
            }
        }

        #endregion
    }
}
