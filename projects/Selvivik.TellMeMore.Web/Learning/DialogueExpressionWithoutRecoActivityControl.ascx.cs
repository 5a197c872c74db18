using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Dialogue Expression WithoutReco.
	/// </summary>
	public class DialogueExpressionWithoutRecoActivityControl : ActivityControl<BpDialogueExpressionWithoutReco, ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco>
	{
		#region protected Fields

		/// <summary>
		/// Stores the path of the activity control.
		/// </summary>
		private const string SubActivityPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithoutRecoSubActivityControl.ascx";

		protected TooltipControl tooltipOnButton;
		protected SelvivikLabel lblTitle;
		protected Toolbar tmmToolbar;
		protected SelvivikLabel lblMsg;
		protected SelvivikLabel lblInstruction;
		protected ScreenHelperControl screenHelper;
		protected ActivityInformation activityInformation;
		protected Panel pnlSubActivity;
	    
        #endregion

		public string Instruction
		{
			get { return lblInstruction.Text; }
			set { lblInstruction.Text = value; }
		}
        
        public SelvivikLabel InstructionLabel
		{
		    get { return lblInstruction; }		    
	    }

        public SelvivikLabel MessageLabel
        {
            get { return lblMsg; }
        }

        
             
        /// <summary>
        /// Gets or sets id of the activity info control.
        /// </summary>
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Gets or sets Title of selected content
        /// </summary> 
        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets the id of toolbar.
        /// </summary>
        public string ToolbarId
        {
            get { return tmmToolbar.ClientID; }
        }

        #region private Methods
        
		/// <summary>
		/// Sets the screen help.
		/// </summary>
		/// <param name="activity">The current activity.</param>
		private void SetHelpInfoOnScreen(SubActivityDialogueExpressionWithoutReco activity)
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
		/// Loads the data of the sub activity controls.
		/// </summary>
		/// <param name="subActivity">The sub-activity.</param>
		private void LoadSubActivityData(SubActivityDialogueExpressionWithoutReco subActivity)
		{			        
			((SubActivityControls[0] as DialogueExpressionWithoutRecoSubActivityControl)).LoadData(subActivity);
			// Help is set after the sub-activity control loads its data; the instruction label
			// text comes from the instruction's synthetic text.
			SetHelpInfoOnScreen(subActivity);
		}

		/// <summary>
		/// Loads the sub Activity Data of activity when page load.
		/// </summary>
		private void LoadSubActivityData()
		{																
			// Indexes the data by CurrentSubActivityIndex; an index outside the data collection
			// throws.
			LoadSubActivityData(GetSubActivityData()[this.CurrentSubActivityIndex]);			
		}

        /// <summary>
        /// Initializes the toolbar.
        /// </summary>
        private void InitToolbar()
        {
            DialogueExpressionWithoutRecoSubActivityControl subActivityControl = SubActivityControls[0] as DialogueExpressionWithoutRecoSubActivityControl;
            string attribute = string.Empty;
            // The script tool is only wired when question/computer text or locutions are hidden;
            // if both are shown, attribute stays empty and no script handler is attached.
            if ((!PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage)
                || (!PresentationActivityBehaviour.DialogueDisplayLocutions))
            {
                // Checking Contains first keeps repeated toolbar setups from adding a second
                // Script button.
                if (!this.tmmToolbar.Buttons.Contains(ToolbarButtonType.Script))
                {
                    // script is addded last but one so translation is added last. we make sure it's added not at the right of the numbers buttons
                    int pos = this.tmmToolbar.Buttons.Count >= 3 ? 3 : this.tmmToolbar.Buttons.Count; // to avoid errors
                    this.tmmToolbar.Buttons.Insert(pos, ToolbarButtonType.Script);
                }
                this.tmmToolbar.Script.Visible = true;
                // The two boolean flags are formatted as True/False strings inside quotes, so the
                // client function receives them as text, not as booleans.
                attribute = string.Format("showScript('{0}', '{1}', '{2}', '{3}', '{4}')",
                                                                                           subActivityControl.QuestionTextId,
                                                                                           subActivityControl.QuestionTextReplacerId,
                                                                                           !PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage,
                                                                                           !PresentationActivityBehaviour.DialogueDisplayLocutions,
																						   this.tmmToolbar.Script.ClientID);
                this.tmmToolbar.Script.ClientTriggerId = subActivityControl.AnswerListBoxId;
                this.tmmToolbar.Script.ClientTriggerFunction = attribute;
            }

            // The sentence-translation click toggles the flag buttons and, when the script handler
            // was built, also runs it on the answer list box, so script and translation stay in
            // step.
            string tranlationArgument = string.Format("$find('{0}').showOrHideFlagButtons('{1}');{2}", 
                subActivityControl.AnswerListBoxId, 
                subActivityControl.QuestionTranslationFlagButtonID, 
                string.IsNullOrEmpty(attribute) ? string.Empty : string.Format("$find('{0}').{1};", subActivityControl.AnswerListBoxId, attribute));

            // Without form translation the Word item is hidden but its client function becomes the
            // default translation action, so the toolbar button still runs it.
            if (!PresentationActivityBehaviour.EnableFormTranslation)
            {
                this.tmmToolbar.TranslationMenuItems.Word.Visible = false;
                this.tmmToolbar.TranslationDefaultAction = this.tmmToolbar.TranslationMenuItems.Word.ClientClickedJSFunction;
            }
            else
            {
                this.tmmToolbar.TranslationMenuItems.Sentence.Visible = true;
                this.tmmToolbar.TranslationMenuItems.Sentence.ClientClickedJSFunction = tranlationArgument;
            }
            
        }                               
		#endregion
		
		#region protected Methods
		
		/// <summary>
		/// Initializes the UI controls and Detects the activity, shows error message if the activity data object is absent.
		/// </summary>
		protected override void InitControlProperties()
		{
            base.InitControlProperties();			
            this.LoadsSubActivitiesOnEachLoad = true;
			
			 ActivityTitle = LocalizationUtility.GetResourceString("STR_DIALOG_EXPLORE");
			 
			 this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
			 this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
			 this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
			 this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
						
			this.activityInformation.ActivityControl = this;
			 
			this.SubActivityVirtualPath = SubActivityPath;
			this.SubActivityContainer = this.pnlSubActivity;
			// One sub-activity per page and one control per page; code below reads
			// SubActivityControls[0] and e.SubActivityDataCollection[0] and relies on this.
			this.MaxSubActivityDataNumberPerPage = 1;
			this.MaxSubActivityControlNumberPerPage = this.MaxSubActivityDataNumberPerPage;

            // The extender is created here before its title id is set; LoadControls sets the title
            // id again after the base load, so the value holds after controls are loaded.
            this.ActivityExtender = new ActivityExtender();
            this.ActivityInfoId = this.activityInformation.ClientID;            
            this.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

		}

		/// <summary>
		/// Called when [activity data loaded].
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The <see cref="LoadActivityDataEventArgs&lt;ActivityDialogueExpressionWithoutReco&gt;"/> instance containing the event data.</param>
		public override void OnActivityDataLoaded(object sender, LoadActivityDataEventArgs<ActivityDialogueExpressionWithoutReco> e)
		{
            // Set before the base call so the dialogue flag is in place while the base handles the
            // loaded data.
            this.IsDialoge = true;
            base.OnActivityDataLoaded(sender, e);
		}

		/// <summary>
		/// Called when [sub-activity data event].
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The <see cref="SubActivityDataLoadedEventArgs&lt;SubActivityDialogueExpressionWithoutReco&gt;"/> instance containing the event data.</param>
		public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityDialogueExpressionWithoutReco> e)
		{
			base.OnSubActivityDataLoaded(sender, e);
			// Only the first item is loaded, matching the limit of one sub-activity per page.
			LoadSubActivityData(e.SubActivityDataCollection[0]);
		}
	    
		/// <summary>
		/// Determines whether has previous sub-activity.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if has previous sub-activity; otherwise, <c>false</c>.
		/// </returns>
	    public bool HasPreviousSubActivity()
	    {
            return base.HasPreviousSubActivity();
	    }

        public void SetMessage(string message)
        {
            lblMsg.Text = message;
            lblMsg.Visible = true;
        }

		/// <summary>
		/// Loads the controls.
		/// </summary>
		public override void LoadControls()
		{	
			base.LoadControls();

            // The toolbar is set up after the base load because it reads SubActivityControls[0]
            // and its client ids.
            InitToolbar();
			
			base.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
		} 

		/// <summary>
		/// Handles the Script button Click event of toolbar.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void tmmScript_Click(object sender, System.EventArgs e)
		{
			try
			{
			    DialogueExpressionWithoutRecoSubActivityControl subActivityControl = SubActivityControls[0] as DialogueExpressionWithoutRecoSubActivityControl;     
                // The flag is set before the data is reloaded so the reload is marked as a script
                // or translation request.
                subActivityControl.IsToGetScriptOrTranslation = true;
                    
                this.LoadSubActivityData();
                // Shows all text after the reload, so the text loaded last is what gets revealed.
                subActivityControl.ShowAllText();
			}
			catch (PresentationException exc)
			{
				ExceptionHandler.HandleException(exc);
			}
		}

		#endregion

	}
}
