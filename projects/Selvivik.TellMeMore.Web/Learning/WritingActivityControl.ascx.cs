using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.Writing;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// User control to manage all writings
    /// </summary>
    public partial class WritingActivityControl : ActivityControl<BpWriting, ActivityWriting, SubActivityWriting>
    {
        /// <summary>
        /// Virtual path of the user control loaded into pnlSubActivity for each sub-activity.
        /// </summary>
        private const string CONTROL_VPATH_WRITING_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/Writing/WritingSubActivityControl.ascx";

        /// <summary>
        /// Gets or sets the title of the primary link.
        /// </summary>
        /// <value>
        /// The title of the primary link.
        /// </value>
        private string PrimaryLinkTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Binds the primary links.
        /// </summary>
        /// <param name="activityLinks"></param>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> primaryLinks = new Collection<Link>();
            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(link);
                    // Only the first primary link's title is kept; later primary links are added
                    // to the list but do not replace the title.
                    if (PrimaryLinkTitle == string.Empty || PrimaryLinkTitle == null)
                    {
                        PrimaryLinkTitle = link.Title;
                    }
                }
            }
            // Every primary link goes to the grammar links control, in the order they arrive in
            // the activity's link collection.
            primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        /// <summary>
        /// Initializes the control properties
        /// </summary>
        private void InitControlPropertiesInternal()
        {
            string activityTitle = LocalizationUtility.GetResourceString("STR_WRITING");
            ActivityTitle = activityTitle;
            lblTitle.Text = activityTitle;
            // || This activity application has no buttons

            SubActivityVirtualPath = CONTROL_VPATH_WRITING_SUBACTIVITY;
            CurrentSubActivityIndex = 0;
            // Data and control page sizes both equal SubActivityCount, so every sub-activity shows
            // on a single page.
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            MaxSubActivityControlNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;
            // ActivityExtender must exist before its BehaviorID is handed to primaryGrammarLinks a
            // few lines below.
            ActivityExtender = new ActivityExtender();
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;
            activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(SubActivityWriting activity)
        {
            Instruction instruction = activity.Instruction;

            lblInstructions.Text = instruction.SyntheticText;

            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Initializes the control accordingActivity data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void InitControlAccordingActivityData(ActivityWriting data)
        {
            BindPrimaryLinks(data.Links);
        }

        /// <summary>
        /// Overriden InitControl Properties to setting some parameters
        /// </summary>
        protected override void InitControlProperties()
        {
            // The base properties are set first so the writing-specific values below overwrite any
            // defaults.
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
            InitControlPropertiesInternal();
        }

        /// <summary>
        /// Event triggered when the activity data are loaded form the business process control
        /// </summary>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityWriting> e)
        {
            // The base handler runs before the links are bound, so base state is ready when the
            // grammar links are filled.
            base.OnActivityDataLoaded(activityControl, e);
            InitControlAccordingActivityData(e.ActivityInstance);
        }

        /// <summary>
        /// A writing activity shows one sub-activity at a time, so only index 0 of the controls and
        /// data is used.
        /// </summary>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWriting> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            WritingSubActivityControl writingControl = e.SubActivityControls[0] as WritingSubActivityControl;
            SubActivityWriting data = e.SubActivityDataCollection[0];
            SetHelpInfoOnScreen(data);

            // The text or medium is handed over here; LoadData builds the prompt from it.
            writingControl.LoadData(e.SubActivityDataCollection[0]);
        }
    }
}
