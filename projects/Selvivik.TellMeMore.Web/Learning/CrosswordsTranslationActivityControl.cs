using System;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.WebControls.Learning.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// ActivityControl pour les Crosswords.
	/// </summary>
	public class CrosswordsTranslationActivityControl: ActivityControl
		<Selvivik.TellMeMore.BusinessProcesses.Activities.BpCrosswordsTranslation,
		ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>
	{
		#region Constant Definations

		/// <summary>
		/// The single page-level sub-activity user control for every translation word.
		/// </summary>
		private const string CONTROL_VPATH_CROSSWORDS_TRANSLATION = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsTranslationSubActivityControl.ascx";

		private const string CSSCLASS_CORRECTION_BUTTON = "crosswordsCorrectionButton";
		private const string CSSCLASS_SOLUTION_BUTTON = "crosswordsSolutionButton";	
        private const string CSSCLASS_CORRECTION_DISABLE_BUTTON = "crosswordsCorrectionDisableButton";
		private const string ScreenHelperClass = "screenHelper";
        private const string TooltipOnButtonClass = "tooltipOnButton";

		#region ObjectIdPrefixes
		/// <summary>
		/// ObjectContainer Ids
		/// </summary>
		private struct ObjectIdPrefix
		{
			public const string SubActivityPrefix = "s";
			public const string GridPrefix = "g";
			public const string HorizontalListPrefix = "h";
			public const string VerticalListPrefix = "v";
			public const string WordItemPrefix = "i";
		}
		#endregion

		#region StateName

		private struct StateName
		{
			public const string CrosswordsGridDimension = "CrosswordsGridDimension";
			public const string ShowSolution = "ShowSolution";
		}

		#endregion

		#endregion

		#region Private members

		
		#endregion
		
		#region Controls
		// Controls

		protected Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected Toolbar tmmToolbar;
		protected System.Web.UI.WebControls.Label lblInstructions;
		protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        
		protected ActivityInformation activityInformation;
		protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        #endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the crosswords grid dimension.
		/// </summary>
		/// <value>The crosswords grid dimension.</value>
		public int CrosswordsGridDimension
		{
			get
			{
				return GetStateValue<int>("CrosswordsGridDimension", 0);
			}

			set
			{
				SetStateValue("CrosswordsGridDimension", value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is first load.
		/// </summary>
		/// <value><c>true</c> if this instance is first load; otherwise, <c>false</c>.</value>
		public bool IsFirstLoad
		{
			get;
			set;
		}
        
        /// <summary>
        /// Gets or sets the activity title.
        /// </summary>
        /// <value></value>
        public override string ActivityTitle
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the activity description.
        /// </summary>
        /// <value></value>
        public override string ActivityDescription
        {
            get
            {
                return lblInstructions.Text;
            }
            set
            {
                lblInstructions.Text = value;
            }
        }

		/// <summary>
		/// Gets the toolbar.
		/// </summary>
		/// <value>The toolbar.</value>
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
		/// Initializes the help informations.
		/// </summary>
		/// <param name="activity">The activity.</param>
		private void SetHelpInfoOnScreen(ActivityCrosswordsTranslation activity)
		{
			Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;

			//Consigne
			this.lblInstructions.Text = instruction.SyntheticText;

			//aide en ligne
			this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
			this.screenHelper.CssClass = ScreenHelperClass;
			this.screenHelper.TipTitle = instruction.TipTitle;
			this.screenHelper.TipText = instruction.TipText;
			this.screenHelper.DetailedText = instruction.DetailedText;
		}
		#endregion

		#region Protected members

		/// <summary>
		/// Method for overriders to perform custom initialization of control's properties
		/// after the base class performs the basic initialization
		/// </summary>
		protected override void InitControlProperties()
		{
			base.InitControlProperties();
			this.LoadsSubActivitiesOnEachLoad = true;

			this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_CROSSWORD_TRANSLATE");
			ActivityTitle = LocalizationUtility.GetResourceString("STR_CROSSWORD_TRANSLATE");
			ActivityDescription = LocalizationUtility.GetResourceString("STR_CROSSWORD_TRANSLATE_CATCHPHRASE");

			tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
			tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
			tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
			tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

			SubActivityVirtualPath = CONTROL_VPATH_CROSSWORDS_TRANSLATION;

			// One sub-activity control per page holds the whole grid, while every sub-activity
			// data item (word) is placed on that same page.
			this.MaxSubActivityControlNumberPerPage = 1;
			MaxSubActivityDataNumberPerPage = base.SubActivityCount;
			SubActivityContainer = this.pnlSubActivity;

			// 2006-07-18 -- Ajout des scripts pour ecouter les mots fléchés sous forme audio -->
			// Ajout des scripts de bases.
			Selvivik.TellMeMore.Web.Common.ScriptUtility.RegisterSoundPlayerScriptResource(this);
			
			// Ajout du script contenant le soundPlayer a l'initalisation de la page.
			string initSoundPlayerJs = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
			// A new key every time, so the startup script is never dropped as a duplicate of an
			// earlier registration.
			ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), initSoundPlayerJs, true);
			// FIN

            this.ActivityExtender = new ActivityExtender();
            // Uses UniqueID so that the extender id is unique across the page.
            this.ActivityExtender.ID = this.UniqueID;
            // The information panel needs its owner before it renders.
            this.activityInformation.ActivityControl = this;

		}

		#region Events

		protected void tmmScript_Click(object sender, System.EventArgs e)
		{
  		}

		protected void tmmTranslation_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This only reads the control, which throws if no sub-activity was loaded;
				// PresentationException is passed to the shared handler.
				object subActivityControl = this.SubActivityControls[0];
			}
			catch (PresentationException pe)
			{
				ExceptionHandler.HandleException(pe);
			}
		}
        
        #endregion

		#region Override method

        /// <summary>
        /// This method handle the OnActivityDataLoaded event.  
		/// subclasses of UserControlBase can simply override this method instead of attaching an event
		/// handler to OnActivityDataLoaded
		/// </summary>
		/// <param name="activityControl"></param>
		/// <param name="e"></param>
		public override void OnActivityDataLoaded(object activityControl, 
			LoadActivityDataEventArgs<ActivityCrosswordsTranslation> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
   
			IsFirstLoad = true;
			SetHelpInfoOnScreen(e.ActivityInstance);
			// Read here so it is set before the sub-activity control is built, since that control
			// takes the grid size from this property.
			CrosswordsGridDimension = e.ActivityInstance.Dimension;
        }

        /// <summary>
        /// This method handle the OnSubActivityDataLoaded event.  
        /// subclasses of UserControlBase can simply override this method instead of attaching an event
        /// handler to OnLoadCultureUnitDataSucceded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		public override void OnSubActivityDataLoaded(object sender, 
			SubActivityDataLoadedEventArgs<SubActivityCrosswordsTranslation> e)
		{	
			base.OnSubActivityDataLoaded(sender, e);
			// With one control per page, the control at index 0 holds every word; "as" gives null
			// if the type differs, and the Words assignment then throws.
			CrosswordsTranslationSubActivityControl subActivityControl = e.SubActivityControls[0] as CrosswordsTranslationSubActivityControl;

			Collection<Selvivik.TellMeMore.WebControls.Learning.Word> words = new Collection<Selvivik.TellMeMore.WebControls.Learning.Word>();
				
			// The word order follows the data order, and each word keeps its own Index for
			// callbacks.
			for (int wordCounter = 0; wordCounter < e.SubActivityDataCollection.Count; wordCounter++)
			{
				SubActivityCrosswordsTranslation subActivityData = e.SubActivityDataCollection[wordCounter];

				words.Add(LoadData(subActivityData, subActivityControl));
			}

            subActivityControl.Words = words;
            // The sub-activity controls were loaded before their data: the grid takes its words now.
            IsFirstLoad = true;
            subActivityControl.LoadControls();
		}

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="subActivityData">The sub activity data.</param>
        /// <param name="subActivityControl">The sub activity control.</param>
        /// <returns></returns>
		public Selvivik.TellMeMore.WebControls.Learning.Word LoadData(SubActivityCrosswordsTranslation subActivityData, CrosswordsTranslationSubActivityControl	subActivityControl)
		{
			Selvivik.TellMeMore.BusinessData.Content.Crosswords.Word word =	subActivityData.Word;

			// Only the translation, the transcriptions and the id are copied into the grid's
			// sentence.
			Sentence translationActivityWord = new Sentence();
			translationActivityWord.Translation = word.WordInformation.Translation;
			translationActivityWord.Transcriptions = word.WordInformation.Transcriptions;
			translationActivityWord.Id = word.WordInformation.Id;
			
             // The arguments go column, length, line; this order must match the Word constructor's
             // parameters.
             Selvivik.TellMeMore.WebControls.Learning.Word word1 = new Selvivik.TellMeMore.WebControls.Learning.Word(
				word.Column, 
				word.Length, 
				word.Line,
				subActivityData.Index,
				word.OrientationOfText,
				translationActivityWord);

			return word1;
		}
        
		#endregion
		#endregion

		#region Presentation Mode
		// Cette méthode permet de redéfinir ce qui doit apparaître dans la fenêtre centrale de la ressource.
		public override void SetLinkModePresentation()
		{
			lblTitle.Visible = false;
			lblInstructions.Visible = false;
			// Presentation mode hides the chrome and turns off contextual help on words.
			tmmToolbar.DisableContextualHelpOnWord = true;
			tmmToolbar.Visible = false;
		}
		#endregion
	
        /// <summary>
        /// Loads the controls.
        /// </summary>
		public override void LoadControls()
		{
			base.LoadControls();
			// Set after the base has loaded, since the ClientID is final only then.
			ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
		}

	}
}
