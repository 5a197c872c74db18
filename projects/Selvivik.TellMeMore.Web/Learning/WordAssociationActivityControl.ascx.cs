/*
 * Drives a word association activity page. InitControlProperties sets the title, the toolbar
 * tools, the sub-activity user control path and container panel, a new ActivityExtender and the
 * sound player script. When the activity data has loaded, the instruction texts are copied onto
 * the labels and the screen helper. When the sub-activity data has loaded, each
 * WordAssociationSubActivityControl gets the data item at its own index and then reloads its
 * controls.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
	using Selvivik.TellMeMore.BusinessData.Content.Global;
	using Selvivik.TellMeMore.BusinessData.Content.WordAssociation;
	using Selvivik.TellMeMore.BusinessProcesses.Activities;
	using Selvivik.TellMeMore.Controls.WebComponents;
	using Selvivik.TellMeMore.Localization;
	using Selvivik.TellMeMore.Web.Common;
	using Selvivik.TellMeMore.WebControls;

	public class WordAssociationActivityControl : ActivityControl<BpWordAssociation, ActivityWordAssociation, SubActivityWordAssociation>
	{
		public struct ObjectIdPrefix
		{
			public const string CurrentSubActivityIndex = "w";
		}

		private const string CONTROL_VPATH_WORDASSOCIATION_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationSubActivityControl.ascx";
        private const string ScreenHelperClass = "screenHelper";
        private const string TooltipOnButtonClass = "tooltipOnButton";

		protected TooltipControl tooltipOnButton;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected Toolbar tmmToolbar;
		protected System.Web.UI.WebControls.Label lblInstructions;
		protected ScreenHelperControl screenHelper;
		protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
		protected System.Web.UI.WebControls.Panel pnlSubActivity;
		protected SoundPlayerCtrl SoundPlayerCtrl1;

        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Copies the activity's Instruction texts into the instructions label and the screen
        /// helper's tip and detail fields. The helper's visible text is a localized resource
        /// string, not instruction text.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityWordAssociation activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

		/// <summary>
		/// Registers the sound player script resource, then a startup call to sp_insert with the
		/// player's component path. The script key is a new GUID on every call, so ScriptManager
		/// never treats two calls as duplicates and each call adds its own startup block.
		/// </summary>
		public void RegistorSoundPlayer()
		{
			ScriptUtility.RegisterSoundPlayerScriptResource(this);

			string insertCode = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
			System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), System.Guid.NewGuid().ToString(), insertCode, true);
		}
        
		#region overrides

		protected override void InitControlProperties()
		{
			base.InitControlProperties();
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_WORD_ASSOCIATION");
			
			this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
			this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
			this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
			this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
			
			this.SubActivityVirtualPath = CONTROL_VPATH_WORDASSOCIATION_SUBACTIVITY;
			this.CurrentSubActivityIndex = 0;

			// Both per-page maxima take SubActivityCount, so the limit per page equals the whole
			// sub-activity count.
			this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
			this.MaxSubActivityControlNumberPerPage = this.SubActivityCount;
			this.LoadsSubActivitiesOnEachLoad = true;

			this.SubActivityContainer = this.pnlSubActivity;
			// A new ActivityExtender is created on every call and only then given the title
			// label's client ID.
			this.ActivityExtender = new ActivityExtender();
			this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
			this.activityInformation.ActivityControl = this;
			this.RegistorSoundPlayer();
		}

		public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityWordAssociation> e)
		{
			// The base call runs first, then the help texts are read from e.ActivityInstance.
			base.OnActivityDataLoaded(activityControl, e);
            this.SetHelpInfoOnScreen(e.ActivityInstance);
		}
		
		/// <summary>
		/// Called after ActivityController has read all the sub-activity data.
		/// </summary>
		/// <param name="sender">Reference to the ActivityController (ascx).</param>
		/// <param name="e">Event arguments.</param>
		public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWordAssociation> e)
		{
			base.OnSubActivityDataLoaded(sender, e);

			// Call sub-activity control 
			for(int i = 0; i < e.SubActivityControls.Count; i++)
			{
				// Controls and data are paired by position: control i gets
				// SubActivityDataCollection[i]. Both lists must be in the same order and the data
				// list at least as long. A control of another type is skipped.
				WordAssociationSubActivityControl wordAssociationSubActivityControl = e.SubActivityControls[i] as WordAssociationSubActivityControl;
                if (wordAssociationSubActivityControl != null)
                {
                    wordAssociationSubActivityControl.LoadData(e.SubActivityDataCollection[i]);
                    // its rows are built from the data (its first LoadControls ran before them)
                    wordAssociationSubActivityControl.LoadControls();
                }
			}
		}

		#endregion
	}
}
