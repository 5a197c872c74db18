using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessProcesses.Activities;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// activity control of key vocabulary
    /// </summary>
    public class KeyVocabularyActivityControl : ActivityControl<BpKeyVocabulary, ActivityKeyVocabulary, SubActivityGlossary>
    {
        #region constant
        /// <summary>
        /// the subactivity virtual path
        /// </summary>
        private const string SubActivityControlPath = @"~/Objects/UserControls/Learning/Training/Glossary/GlossarySubActivityControl.ascx";
        #endregion

        #region Controls' declaration

        /// <summary>
        /// the help button
        /// </summary>
        protected TooltipControl tooltipOnButton;

        /// <summary>
        /// the title
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;

        /// <summary>
        /// the toolbar
        /// </summary>
        protected Toolbar tmmToolbar;

        /// <summary>
        /// the information's text
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblInstruction;

        /// <summary>
        /// the screen helper control
        /// </summary>
        protected ScreenHelperControl screenHelper;

        /// <summary>
        /// the top activity information
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        /// <summary>
        /// the subactivity placeholder
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        #endregion

        /// <summary>
        /// Filled from the activity's content references and handed to the processor state for
        /// key-vocabulary searches.
        /// </summary>
        public Collection<SelvivikId> WordsId
        {
            get { return GetStateValue<Collection<SelvivikId>>("WordsId", null); }
            set { SetStateValue("WordsId", value); }
        }

        /// <summary>
        /// get the toolbar
        /// </summary>
        public Toolbar Toolbar
        {
            get
            {
                return tmmToolbar;
            }
        }

        /// <summary>
        /// setting up the informations
        /// </summary>
        /// <param name="activity">the activity</param>         
        private void SetHelpInfoOnScreen(ActivityKeyVocabulary activity)
        {
            var info = activity.Instruction;
            lblInstruction.Text = info.SyntheticText;

            //Screen Helper control to be displayed
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";

            //we have to initialize the TooltipControl with the data of instructions
            screenHelper.TipTitle = info.TipTitle;
            screenHelper.TipText = info.TipText;
            screenHelper.DetailedText = info.DetailedText;
        }

        #region Override methods
        /// <summary>
        /// specific init for controls
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
			
			//integrate the glossary specific values.
            lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_VOCABULARY_TO_KNOW");
            this.ActivityTitle = lblActivityTitle.Text;

			//initiate Activity Information
			this.activityInformation.ActivityControl = this;
			
			// Key vocabulary turns on the conjugation, pronunciation and sound tools on top of the
			// base toolbar.
			this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
			
			//Set up Sub Activity virtual path
            this.SubActivityVirtualPath = SubActivityControlPath;
			
			//Set up subactivity
            this.MaxSubActivityControlNumberPerPage = 1; 
			
			// where sub activities in a container
            this.SubActivityContainer = this.pnlSubActivity; 

            //needed for reading server scroll values
            this.ActivityExtender = new ActivityExtender();
            ((System.Web.UI.Control)this.ActivityExtender).ID = this.UniqueID;  
		}
        /// <summary>
        /// load the activity object
        /// </summary>
        /// <param name="activityControl">the activity control sending the load event</param>
        /// <param name="e">the loading event</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityKeyVocabulary> e)
        {
            // The base load runs first so that base state exists before the help text and word
            // list are set.
            base.OnActivityDataLoaded(activityControl, e);
            this.SetHelpInfoOnScreen(e.ActivityInstance);           

            // fill the words 
            this.WordsId = e.ActivityInstance.ContentReferences; 

            // we have to display a list of words
            this.MaxSubActivityDataNumberPerPage = -1;
        }

        /// <summary>
        /// load the subactivity 
        /// </summary>        
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGlossary> e)
        { 
            base.OnSubActivityDataLoaded(sender, e);
            // Only the first control is used, since MaxSubActivityControlNumberPerPage is 1; if
            // the control is not a GlossarySubActivityControl, the as-cast yields null and the
            // next line throws.
            GlossarySubActivityControl subActivityControl = e.SubActivityControls[0] as GlossarySubActivityControl;
            // Without this state the processor's key-vocabulary search would return an empty list.
            subActivityControl.SetProcessorStateData(GlossarySubActivityProcessor.KEYVOCABULARY_STATE_NAME, this.WordsId);
        }

        /// <summary>
        /// load control's values
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            this.ActivityExtender.ActivityTitleClientId = this.lblActivityTitle.ClientID;
        }
        #endregion
    }
}
