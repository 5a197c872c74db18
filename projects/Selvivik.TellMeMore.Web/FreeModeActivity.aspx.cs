using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Types;
using Selvivik.Web;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web
{
	/// <summary>
	/// This class is used by any activity called in Free mode, i.e. from
	/// one of these workshops :
	/// Bonus, Grammar, Vocabulary, Writing, Speaking, Listening and Thematic.
	/// </summary>
	public class FreeModeActivity : BasePage
	{
		#region Parameter Name Constants
		public const string WorkShopName = "WorkShopType";
		public const string ActivityTypeName = "ActivityType";
		public const string CategoryId = "CategoryId";
		public const string SubcategoryId = "SubcategoryId";
		public const string FamilyId = "FamilyId";
		public const string SubfamilyId = "SubfamilyId";
		public const string ActivityTypeGroupName = "ActivityTypeGroupName";
		public const string TopicId = "TopicId";
		public const string Category = "Category";
		#endregion

		#region ActivityType Name Constants
		/// <summary>
		/// These query-string parameter names are compared with the raw request values, so renaming
		/// one breaks existing links.
		/// </summary>
		private struct ActivityName
		{
			public const string DialogueExpressionWithoutReco     = "DialogueExpressionWithoutReco";
			public const string DialogueExpressionWithReco        = "DialogueExpressionWithReco";
			public const string DialogueComprehensionWithoutReco  = "DialogueComprehensionWithoutReco";
			/// <summary>
			/// This value repeats the string of DialogueExpressionWithoutReco, so the two names
			/// cannot be told apart by their values.
			/// </summary>
			public const string DialogueComprehensionWithReco     = "DialogueExpressionWithoutReco";
			public const string WordOrderWithoutReco              = "WordOrderWithoutReco";
			public const string WordOrderWithReco                 = "WordOrderWithReco";
			public const string PronunciationSentence             = "PronunciationSentence";
			public const string SentencePractice                  = "SentencePractice";
			public const string WordAssociation                   = "WordAssociation";
			public const string GrammarPractice                   = "GrammarPractice";
			public const string PronunciationPhoneme              = "PronunciationPhoneme";
			public const string PronunciationWord                 = "PronunciationWord";
			public const string CrosswordsAudioDiffusion          = "CrosswordsAudioDiffusion";
			public const string CrosswordsTranslation             = "CrosswordsTranslation";
			public const string MediumWordAssociationWithReco    = "MediumWordAssociationWithReco";
			public const string MediumWordAssociationWithoutReco = "MediumWordAssociationWithoutReco";
			public const string RightWordWithoutReco              = "RightWordWithoutReco";
			public const string RightWordWithReco                 = "RightWordWithReco";
			public const string Dictation                         = "Dictation";
			public const string FillInTheBlanks                   = "FillInTheBlanks";
			public const string MysteryPhrase                     = "MysteryPhrase";
			public const string FreeDialogue                      = "FreeDialogue";
			public const string Riddle                            = "Riddle";
			public const string Patchwork                         = "Patchwork";
			public const string Question                          = "Question";	
			public const string VideoSupport                      = "VideoSupport";
			public const string GrammarLink                       = "GrammarLink";
			public const string GrammarExplanation                = "GrammarExplanation";
			public const string ConjugatedVerbs                   = "ConjugatedVerbs";
			public const string KeyVocabulary                     = "KeyVocabulary";
			public const string KeyGrammarExplanations            = "KeyGrammarExplanations";
			public const string Glossary                          = "Glossary";
			public const string TextTransformation                = "TextTransformation";
			public const string RolePlayingDubbing                = "RolePlayingDubbing";
			public const string ConjugatedVerb                    = "ConjugatedVerb";
			public const string Writing                           = "Writing";
			public const string RolePlayingVideoSupport           = "RolePlayingVideoSupport";
			public const string WordAndThemes                     = "WordAndThemes";
			public const string WordAndFunctions                  = "WordAndFunctions";
			public const string FreeModeGlossary				  = "FreeModeGlossary";
			public const string MapPlacement					  = "MapPlacement";
			public const string CulturalCards					  = "CulturalCards";
			public const string Maps							  = "Maps";
			public const string MixedWords						  = "MixedWords";
			public const string CulturalCard					  = "CulturalCard";
		}
		#endregion

		#region Workshop Name Constants
		/// <summary>
		/// These values are matched exactly against the WorkShopType query parameter in
		/// GetNavigationContext.
		/// </summary>
		private struct WorkShopType
		{
			public const string BonusWorkshop    = "BonusWorkshop";
			public const string CulturalWorkshop = "CulturalWorkshop";
			public const string GrammarWorkshop  = "GrammarWorkshop";
			public const string ListeningWorkshop = "ListeningWorkshop";
			public const string SpeakingWorkshop  = "SpeakingWorkshop";
			public const string ThematicWorkshop  = "ThematicWorkshop";
			public const string VocabularyWorkshop = "VocabularyWorkshop";
			public const string WritingWorkshop   = "WritingWorkshop";
		}
		#endregion

		#region Page Controls
			protected global::System.Web.UI.WebControls.Panel upContainer;
			protected global::Selvivik.TellMeMore.Web.Learning.TrainingPageControl ActivityContainer;		
			protected global::System.Web.UI.WebControls.PlaceHolder phActiviX;
		#endregion

		#region Properties
		private Selvivik.Types.SelvivikId _DisciplineId;
		/// <summary>
		/// Discipline key associated with the current leson.
		/// </summary>
		public Selvivik.Types.SelvivikId DisciplineId
		{
			get { return _DisciplineId; }
			set { _DisciplineId = value; }
		}

		/// <summary>
		/// Property for the activeX container.
		/// </summary>
		private PlaceHolder ActiveXControlContainer
		{
			get 
			{
				return this.phActiviX;
			}
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Name of the processor AJAX control, which hosts the speech regocnition internally.
		/// </summary>
		private readonly string ajaxId = "SpeechRecognitionBehavior1";
		#endregion

		#region Private Functions
		/// <summary>
		/// Instantiates and registers the ActiveX on the page.
		/// </summary>
		/// <param name="phActiveXContainer">The PlaceHolder which will contains the ActiveX.</param>
		private void InsertActiveX(PlaceHolder phActiveXContainer)
		{
			string applicationExecutionValue = System.Configuration.ConfigurationManager.AppSettings["ApplicationExecution"].ToUpperInvariant();

			// If is not IE, reco active-X CANNOT BE called
			if (string.Compare(applicationExecutionValue, "READWRITESOLUTION", StringComparison.CurrentCulture) != 0
				&& string.Compare(applicationExecutionValue, "LANSOLUTION", StringComparison.CurrentCulture) != 0
				&& string.Compare(applicationExecutionValue, "READONLYSOLUTION", StringComparison.CurrentCulture) != 0
				&& this.Request.Browser.Browser.Contains("IE"))
			{
				RecoActiveXCtrl theActiveX = new RecoActiveXCtrl();
				theActiveX.AjaxId = this.ajaxId;
				phActiveXContainer.Controls.Add(theActiveX);
			}
		}

		/// <summary>
		/// Instantiates and registers the RecoBeep on the page.
		/// </summary>
		/// <param name="phActiveXContainer">The PlaceHolder which will contains the ActiveX.</param>
		private void InsertRecoBeep(PlaceHolder phActiveXContainer)
		{
			// beep can be played without reco active x - don't check anymore if active x is present
			RecoBeepCtrl theBeep = new RecoBeepCtrl();
			theBeep.AjaxId = this.ajaxId;
			phActiveXContainer.Controls.Add(theBeep);
		}

		/// <summary>
		/// Instantiates and registers the ActiveX on the page.
		/// </summary>
		private void RegisterActiveXControl()
		{
			InsertActiveX(this.ActiveXControlContainer);
			InsertRecoBeep(this.ActiveXControlContainer);
		}
		#endregion

		#region Public Methods
		#endregion

		#region System Events
		/// <summary>
		/// Handles the Page.Load event.
		/// Calls StartActivity to start the corresponding activity
		/// when parameters are available.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// The recognition and beep controls are added on every load, before the activity
			// starts.
			this.RegisterActiveXControl();

			IMasterPage page = Page.Master as IMasterPage;

			if(page != null)
				page.LanguageSwitchBarVisible = false;

			// Read the discipline id from the user's session
            this.DisciplineId = this.GetDisciplineId(new SelvivikId(base.UserId));

			// Read activity parameters from the URL's query string
			NavigationContext navigationContext =
				this.GetNavigationContext();

			ActivityContainer.StartActivity(Selvivik.TellMeMore.Web.Common
                .StartActivityParameterFactory.CreateParameter(navigationContext));

			// We deactivate the double call to the method PerformActivityInitialization()
			ActivityContainer.ControlLoadedBeforeOnLoad  = true;
		}

		/// <summary>
		/// The userId argument is not read; the discipline comes only from the session value.
		/// </summary>
		private SelvivikId GetDisciplineId(SelvivikId userId)
		{
			SelvivikId disciplineId =
				new SelvivikId(UserSession.GetSession(SessionType.Discipline));
			return disciplineId;
		}

		/// <summary>
		/// An unknown or missing workshop name returns an empty NavigationContextFree with no
		/// computed data.
		/// </summary>
		private NavigationContextFree GetNavigationContext()
		{
			NavigationContextFree navigationContext =
				new NavigationContextFree();

			// Read parameters from URL parameters

			// Activity Type
			string activityTypeParameter =
				Request.QueryString[ActivityTypeName];

			// Category Id
			string categoryIdParameter =
				Request.QueryString[CategoryId];

			// SubCategory Id
			string subcategoryIdParameter =
				Request.QueryString[SubcategoryId];

			// Family Id
			string familyIdParameter =
				Request.QueryString[FamilyId];

			// SubFamily Id
			string subfamilyIdParameter =
				Request.QueryString[SubfamilyId];

			// Topic Id
			string topicIdParameter =
				Request.QueryString[TopicId];

			// Activity Type Group Name
			string activityTypeGroupNameParameter =
				Request.QueryString[ActivityTypeGroupName];

			// WorkShopName
			string workShopNameParameter =
				Request.QueryString[WorkShopName];

			// Category
			string categoryParameter =
				Request.QueryString[Category];

			// Convert parameters to ids
			SelvivikId topicId = new SelvivikId(topicIdParameter);
			// Each id is built even when its parameter is absent, so the SelvivikId constructor
			// also receives null values.
			SelvivikId categoryId = new SelvivikId(categoryIdParameter);
			SelvivikId subcategoryId = new SelvivikId(subcategoryIdParameter);
			SelvivikId familyId = new SelvivikId(familyIdParameter);
			SelvivikId subfamilyId = new SelvivikId(subfamilyIdParameter);

			// Convert parameter to enum of activity type
			ActivityType activityType = default(ActivityType);
			// A missing or empty value leaves the enum's default; a non-numeric value makes
			// int.Parse throw FormatException.
			if(!string.IsNullOrEmpty(activityTypeParameter))
			{
				// The number is cast without a range check, so an integer with no matching enum
				// member still produces a value.
				activityType =
					(ActivityType)int.Parse(
					activityTypeParameter);
			}

			// Convert parameter to enum of activity type group
			ActivityTypeGroupType activityTypeGroupType = default(ActivityTypeGroupType);
		
			// This parameter carries the numeric value of the group enum, not a name, despite its
			// key.
			if(!string.IsNullOrEmpty(activityTypeGroupNameParameter))
			{
				activityTypeGroupType =
					(ActivityTypeGroupType)int.Parse(
					activityTypeGroupNameParameter);
			}

			switch(workShopNameParameter)
			{
				case WorkShopType.BonusWorkshop:
					navigationContext = GetBonusNavigationContext(topicId);
					break;
				case WorkShopType.CulturalWorkshop:
					// Only the exact string "1" selects the by-category lookup; any other value,
					// or none, takes the other branch.
					if (categoryParameter == "1")
					{
						// Navigation context data for the cultural topics by categories.
						navigationContext = GetCulturalNavigationContextByCategory(categoryId, activityType);
					}
					else
					{
						// Navigation context data for the cultural topics.
						navigationContext = GetCulturalNavigationContext(categoryId, activityType);
					}
					break;
				case WorkShopType.GrammarWorkshop:
					navigationContext = GetGrammarNavigationContext(subcategoryId,
						activityTypeGroupType, activityType);
					break;
				case WorkShopType.ListeningWorkshop:
					navigationContext = GetListeningNavigationContext(topicId,
						activityTypeGroupType, activityType);
					break;
				case WorkShopType.SpeakingWorkshop:
					navigationContext = GetSpeakingNavigationContext(topicId,
						activityTypeGroupType, activityType);
					break;
				case WorkShopType.ThematicWorkshop:
					navigationContext = GetThematicNavigationContext(topicId,
						activityTypeGroupType, activityType);
					break;
				case WorkShopType.VocabularyWorkshop:
					navigationContext = GetVocabularyNavigationContext(familyId,
						subfamilyId, activityTypeGroupType, activityType);
					break;
				case WorkShopType.WritingWorkshop:
					navigationContext = GetWritingNavigationContext(topicId,
						activityTypeGroupType, activityType);
					break;
				default:
					break;
			}

			return navigationContext;
		}

		/// <summary>
		/// Only a BusinessException is caught: the learner sees a localized error message, then a
		/// PresentationException wrapping the original is thrown.
		/// </summary>
		private NavigationContextFree GetBonusNavigationContext(SelvivikId topicId)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpBonusWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, topicId);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetCulturalNavigationContextByCategory(
            SelvivikId categoryId, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpCulturalWorkshop.Instance.ComputeNavigationContextByCategory(userId,
					this.DisciplineId, categoryId, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetCulturalNavigationContext(SelvivikId categoryId, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpCulturalWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, categoryId, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetGrammarNavigationContext(SelvivikId subcategoryId,
			ActivityTypeGroupType activityTypeGroupType, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpGrammarWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, subcategoryId, activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetListeningNavigationContext(SelvivikId topicId,
			ActivityTypeGroupType activityTypeGroupType, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpListeningWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, topicId, activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetSpeakingNavigationContext(SelvivikId topicId,
			ActivityTypeGroupType activityTypeGroupType, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpSpeakingWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, topicId, activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetThematicNavigationContext(SelvivikId topicId,
			ActivityTypeGroupType activityTypeGroupType, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpThematicWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, topicId, activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetVocabularyNavigationContext(
			SelvivikId familyId, SelvivikId subfamilyId,
			ActivityTypeGroupType activityTypeGroupType,
			ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpVocabularyWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, familyId, subfamilyId,
					activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}

		private NavigationContextFree GetWritingNavigationContext(SelvivikId topicId,
			ActivityTypeGroupType activityTypeGroupType, ActivityType activityType)
		{
			NavigationContextFree navigationContext = null;
			SelvivikId userId = new SelvivikId(base.UserId);

			try
			{
				// Computing the navigation context
				navigationContext = BpWritingWorkshop.Instance.ComputeNavigationContext(userId,
					this.DisciplineId, topicId, activityTypeGroupType, activityType);
			}
			catch (BusinessException ex)
			{
				Page page =
					HttpContext.Current.Handler as System.Web.UI.Page;

				// Get the localized message corresponding to this error group
				string uiMessage =
					LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");

				// Show the window message error
				MessageUtility.Error(page, uiMessage);

				// Create the PresentationException and add the original exception 
				// inside.
				throw new PresentationException(uiMessage, ex);
			}

			return navigationContext;
		}
		#endregion
	}
}
