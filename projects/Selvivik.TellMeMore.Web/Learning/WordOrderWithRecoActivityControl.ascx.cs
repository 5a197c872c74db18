/*
 * Runs a word-order activity with speech recognition inside an ASP.NET page. The life-cycle
 * override sets up the toolbar tools, the sound player script, the sub-activity container and the
 * client extender. When the activity data arrives, the instruction texts go to the screen and the
 * primary links go to the grammar links control. When the sub-activity data arrives, the first
 * item goes to the single sub-activity control. LoadControls also passes the recognition language
 * id to the master page as the current discipline.
 */
using Selvivik.TellMeMore.Web.Common;
using System.Globalization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using System;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Closes the generic base over this exercise's business process, activity and sub-activity
    /// types, so the event arguments below arrive already typed.
    /// </summary>
    public class WordOrderWithRecoActivityControl : ActivityControl<BpWordOrderWithReco, ActivityWordOrderWithReco, SubActivityWordOrderWithReco>
    {
        #region Constants

        /// <summary>
        /// User control path assigned to SubActivityVirtualPath; its instance goes into
        /// pnlSubActivity.
        /// </summary>
        private const string SUBACTIVITY_VPATH_WORDORDER_WITHRECO = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithRecoSubActivityControl.ascx";
        private const string TRAINING_HOME_PAGE_URL = "~/TellMeMore/Learning/TrainingPage.aspx";

        #endregion

        #region Controls

        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected Toolbar tmmToolbar;
        protected Selvivik.Web.WebControls.SelvivikLabel tmmMessage;
        protected System.Web.UI.WebControls.Label lblInstruction;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        protected Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        #endregion

        #region Properties

        /// <summary>
        /// Set only in BindPrimaryLinks and never reset there, so a later bind keeps a title that
        /// was already found.
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public Toolbar Toolbar
        {
            get
            {
                return tmmToolbar;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Keeps only LinkLevel.Primary links, in their original order, and passes them with the
        /// chosen title to the grammar links control. An empty input gives the control an empty
        /// list.
        /// </summary>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> primaryLinks = new Collection<Link>();

            foreach (Link item in activityLinks)
            {
                if (item.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(item);
                    // The first primary link that has a title provides the heading for the grammar
                    // links.
                    if (this.PrimaryLinkTitle == string.Empty || this.PrimaryLinkTitle == null)
                        this.PrimaryLinkTitle = item.Title;
                }
            }
            primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        private void SetHelpInfoOnScreen(ActivityWordOrderWithReco activity)
        {
            Instruction inst = activity.Instruction;

            // The synthetic text is the short instruction on the page; the tip and detailed texts
            // go to the screen helper.
            lblInstruction.Text = inst.SyntheticText;

            // The helper's own label is one fixed localized string, the same for every activity.
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = inst.TipTitle;
            screenHelper.TipText = inst.TipText;
            screenHelper.DetailedText = inst.DetailedText;
        }

        //Loads the data of subactivity.
        private void LoadSubActivityData(SubActivityWordOrderWithReco subActivity)
        {
            (SubActivityControls[0] as WordOrderWithRecoSubActivityControl).LoadData(subActivity);
        }

        #endregion

        #region Activity Control life cycle

        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Makes the base reload sub-activity data on every page load rather than only the
            // first.
            this.LoadsSubActivitiesOnEachLoad = true;

            // Shows the conjugation, grammar, pronunciation and play-sound tools for this
            // activity.
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Registers the sound player script resource before the startup call below, which
            // inserts the player.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // The formatted call has the form sp_insert('<path>'), with the path taken from
            // ComponentFilePath.SoundPlayer.
            string scriptText = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // A new GUID key on every call keeps this startup script from being dropped as a
            // duplicate of another registration.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), scriptText, true);

            // ActivityTitle reads and writes this same label text.
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_WORD_ORDER_RECO");

            //Initialization of properties specific to the page.
            this.SubActivityVirtualPath = SUBACTIVITY_VPATH_WORDORDER_WITHRECO;
            this.SubActivityContainer = pnlSubActivity;
            // Exactly one sub-activity per page, so LoadSubActivityData always uses
            // SubActivityControls[0].
            this.MaxSubActivityDataNumberPerPage = 1;
            // The control count follows the data count, so one control is created for the one
            // sub-activity shown.
            this.MaxSubActivityControlNumberPerPage = this.MaxSubActivityDataNumberPerPage;
            //Initialization of ActivityExtender.
            this.ActivityExtender = new ActivityExtender();
            // The extender ID comes from the control's UniqueID so each activity instance gets its
            // own ID.
            this.ActivityExtender.ID = this.UniqueID;
            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            // Must run after the extender is created above, because the grammar links reach it
            // through its BehaviorID.
            primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;
            activityInformation.ActivityControl = this;
            // Gives the client extender the rendered ID of the title label so script can find it.
            this.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
        }

        #endregion Activity Control life cycle

        #region Activity Control event methods

        /// <summary>
        /// Runs after the base handling; e.ActivityInstance supplies both the instruction and the
        /// links.
        /// </summary>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityWordOrderWithReco> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            SetHelpInfoOnScreen(e.ActivityInstance);

            //Gets the principal links of the exercice.
            BindPrimaryLinks(e.ActivityInstance.Links);
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWordOrderWithReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Takes only the first loaded item, matching the one-per-page limit; an empty
            // collection throws here.
            LoadSubActivityData(e.SubActivityDataCollection[0]);
        }

        public override void LoadControls()
        {
            base.LoadControls();

            // A direct cast: a master of another type throws, while a page with no master gives
            // null and skips the call.
            var masterPage = (DefaultMasterPage)Page.Master;

            if (masterPage != null)
            {
                // The recognition language id sets the master page's current discipline.
                masterPage.DefineCurrentDiscipline(RecoLanguageId);
            }
        }
        #endregion
    }
}
