namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Web.Common;
    using AjaxControlToolkit;    
    
    /// <summary>
    /// WordOrderWithoutRecoActivityControl class.
    /// </summary>
    public class WordOrderWithoutRecoActivityControl : ActivityControl<BpWordOrderWithoutReco, ActivityWordOrderWithoutReco, SubActivityWordOrderWithoutReco>
    {
        #region Constants
        /// <summary>The virtual path field used to create a word order sub-activity user control.</summary>
        private const string SUBACTIVITY_VPATH_WORDORDER_WITHOUTRECO = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithoutRecoSubActivityControl.ascx";

        /// <summary>This is the URL to the training homepage.</summary>
        private const string TRAINING_HOME_PAGE_URL = "~/TellMeMore/Learning/TrainingPage.aspx";
        #endregion
        
        #region Controls
        /// <summary>
        /// Control to detect the mouse over over the validate or
        /// solution button.
        /// </summary>
        protected TooltipControl tootipOnButton;

        /// <summary>
        /// Label to display activity's title.
        /// </summary>
        protected Label lblTitle;

        /// <summary>
        /// Tool bar above TellMeMore screen.
        /// </summary>
        protected Toolbar tmmToolbar;

        /// <summary>The message displayed when exiting an unfinished exercise.</summary>
        protected Selvivik.Web.WebControls.SelvivikLabel tmmMessage;

        /// <summary>Label to display instruction.</summary>
        protected Label lblInstruction;

        /// <summary>Control to display the synthetic instruction and the description instruction when he clicks on the exclamation button.</summary>                
        protected ScreenHelperControl screenHelper;

        /// <summary>Activity band "information" text.</summary>
        protected ActivityInformation activityInformation;

        /// <summary>This display information of the point of grammar.</summary>
        protected Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;
        #endregion Controls
      
        #region Member
        /// <summary>Activity panel for displaying sub-activities.</summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;

        /// <summary>Web control to play sounds.</summary>
        protected SoundPlayerCtrl tmmSoundPlayer;

        #endregion Member

        #region Properties
        private string PrimaryLinkTitle { get; set; }

        /// <summary>
        /// Gets or Sets the ActivityTitle
        /// </summary>
        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets Toolbar Control
        /// </summary>
        public Toolbar Toolbar
        {
            get { return this.tmmToolbar; }
        }
        #endregion Properties

        #region Page Event Handlers
        /// <summary>
        /// This method is used to handle the load of the user control.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion Page Event Handlers

        #region Priorate methods

        /// <summary>
        /// Binds the primary grammar links.
        /// </summary>
        /// <param name="activityLinks">The activity links.</param>
        private void BindPrimaryLinks(System.Collections.ObjectModel.Collection<Link> activityLinks)
        {
            System.Collections.ObjectModel.Collection<Link> primaryLinks = new Collection<Link>();
            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(link);
                    // Only the first primary link's title is kept; later primary links are still
                    // added to the list but do not change the title.
                    if ((this.PrimaryLinkTitle == string.Empty) || (this.PrimaryLinkTitle == null))
                    {
                        this.PrimaryLinkTitle = link.Title;
                    }
                }
            }

            // Assigned even when empty, so a previous list is always replaced.
            this.primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            this.primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        /// <summary>
        /// Set the instruction and tip text.
        /// </summary>
        /// <param name="activity">The current activity.</param>
        private void SetHelpInfoOnScreen(ActivityWordOrderWithoutReco activity)
        {
            Instruction instructionObject = activity.Instruction;                     
            this.lblInstruction.Text = instructionObject.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = "screenHelper";
            this.screenHelper.TipText = instructionObject.TipText;
            this.screenHelper.DetailedText = instructionObject.DetailedText;
        }

        /// <summary>
        /// Load sub activity data.
        /// </summary>
        /// <param name="subActivity">subActivity object used in sub activity.</param>
        private void LoadSubActivityData(SubActivityWordOrderWithoutReco subActivity)
        {
            (this.SubActivityControls[0] as WordOrderWithoutRecoSubActivityControl).LoadData(subActivity);
        }

        /// <summary>
        /// Load data.
        /// </summary>
        private void LoadSubActivityData()
        {
            // Picks the data for the current sub-activity index from the full data list.
            this.LoadSubActivityData(this.GetSubActivityData()[this.CurrentSubActivityIndex]);
        } 
        #endregion Priorate methods

        #region Public Methods
        /// <summary>
        /// Set control's properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            
            // The sound player script resource must be registered before the startup script that
            // calls sp_insert.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string scripts = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // A new Guid key on every call means a repeated registration is never deduplicated, so
            // the script is emitted each time this runs.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), scripts, true);

            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_WORD_ORDER");
            this.SubActivityVirtualPath = SUBACTIVITY_VPATH_WORDORDER_WITHOUTRECO;
            this.SubActivityContainer = this.pnlSubActivity;
            // One data item and one control per page, which is why LoadSubActivityData only uses
            // SubActivityControls[0] and e.SubActivityDataCollection[0].
            this.MaxSubActivityDataNumberPerPage = 1;
            this.MaxSubActivityControlNumberPerPage = this.MaxSubActivityDataNumberPerPage;

            this.ActivityExtender = new ActivityExtender();
            // The extender takes this control's UniqueID as its id, and the grammar links use its
            // BehaviorID to reach it on the client.
            this.ActivityExtender.ID = this.UniqueID;
            this.primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            this.primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;
            this.activityInformation.ActivityControl = (IActivityControl)this;
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
            
        }

        /// <summary>
        /// Activity data loaded.
        /// </summary>
        /// <param name="activityControl">The activity control.</param>
        /// <param name="e">The activity data loaded event argument.</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityWordOrderWithoutReco> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            this.SetHelpInfoOnScreen(e.ActivityInstance);
            // Help text and grammar links are bound only after the base class has handled the
            // loaded activity data.
            this.BindPrimaryLinks(e.ActivityInstance.Links);
        }

        /// <summary>
        /// Sub activity data loaded method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWordOrderWithoutReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Only the first item is loaded, since there is only one sub-activity per page.
            this.LoadSubActivityData(e.SubActivityDataCollection[0]);
        }
        #endregion Public Methods
    }
}
