/*
 * Hosts a pronunciation-phoneme activity on a web page. When the activity data loads, it copies
 * the step instructions, the phonetic animation URL, the phonetic explanation and the IPA
 * character into ObjectState so they can be read back after a refresh. When sub-activity data
 * loads, it keeps the first sub-activity and passes every loaded item to the first hosted
 * sub-activity control. InitControlProperties sets the title, the toolbar items, the sub-activity
 * path and container, and a new ActivityExtender. LoadControls later writes the title label's
 * client id into that extender.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.Log;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
	public class PronunciationPhonemeActivityControl : ActivityControl<BpPronunciationPhoneme, ActivityPronunciationPhoneme, SubActivityPronunciationPhoneme>
	{
		#region VirtualPath
		/// <summary>
		/// User control loaded for sub-activities; assigned to SubActivityVirtualPath in
		/// InitControlProperties.
		/// </summary>
		private const string SUBACTIVITY_VPATH_PRONUNCIATION_PHONEME = @"~/Objects/UserControls/Learning/Training/PronunciationPhoneme/PronunciationPhonemeSubActivityControl.ascx";
		#endregion

		#region DataCacheCollection Keys
		/// <summary>
		/// ObjectState keys, one per stored property below; changing a key changes where that value
		/// is read and written.
		/// </summary>
		private const string CHOOSE_BOX_LIST_KEY = "ChooseBoxListKey";
		private const string WORD_BOX_ITEM_KEY = "WordBoxItemKey";
		private const string IPACHAR_KEY = "IPAChar";
		private const string MEDIUM_REFERENCE_KEY = "MediumReferenceKey";
		private const string PHONETIC_EXPLANATION = "PhoneticExplanation";
		private const string ACTIVITY_INSTRUCTION_STEP1_KEY = "ActivityInstructionS1";
		private const string ACTIVITY_INSTRUCTION_STEP2_KEY = "ActivityInstructionS2";
		#endregion

		#region Controls
		protected TooltipControl tooltipOnButton;
		public const string TooltipOnButtonClass = "tooltipOnButton";

		protected Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;
		protected Toolbar tmmToolbar;
		protected Panel pnlSubActivity;

		public string ToolBarID
		{
			get
			{
				return tmmToolbar.ClientID;
			}
		}
		#endregion
		/// <summary>
		/// Backed by ObjectState; returns String.Empty until a value has been stored, as do
		/// MediumReference and PhoneticExplanation.
		/// </summary>
		public string IPAChar
		{
			set { this.ObjectState[IPACHAR_KEY] = value; }
			get
			{
				if (!ObjectState.ContainsKey(IPACHAR_KEY))
				{
					return String.Empty;
				}
				else
				{
					return ObjectState[IPACHAR_KEY].ToString();
				}
			}
		}

		public string MediumReference
		{
			set { this.ObjectState[MEDIUM_REFERENCE_KEY] = value; }
			get
			{
				if (!ObjectState.ContainsKey(MEDIUM_REFERENCE_KEY))
				{
					return String.Empty;
				}
				else
				{
					return ObjectState[MEDIUM_REFERENCE_KEY].ToString();
				}
			}
		}

		public string PhoneticExplanation
		{
			set { this.ObjectState[PHONETIC_EXPLANATION] = value; }
			get
			{
				if (!ObjectState.ContainsKey(PHONETIC_EXPLANATION))
				{
					return String.Empty;
				}
				else
				{   
					return ObjectState[PHONETIC_EXPLANATION].ToString();
				}
			}
		}

		/// <summary>
		/// Unlike the properties above, this is not kept in ObjectState; it holds whatever
		/// OnActivityDataLoaded last assigned.
		/// </summary>
		public ActivityPronunciationPhoneme ActivityInstance { set; get; }

		#region SubActivity

		public SubActivityPronunciationPhoneme SubActivity { get; set; }
		#endregion

		#region Step Instructions

		/// <summary>
		/// Marked Serializable; SaveInstrucntionStep stores instances of it in ObjectState.
		/// </summary>
		[Serializable]
		public class StepInstruction
		{
			public string DetailedText { get; set; }
			public string SyntheticText { get; set; }
			public string TipText { get; set; }
			public string TipTitle { get; set; }
		}
	
		/// <summary>
		/// Returns null until SaveInstrucntionStep has stored step 1; InstructionStep2 behaves the
		/// same way.
		/// </summary>
		public StepInstruction InstructionStep1
		{
			set { this.ObjectState[ACTIVITY_INSTRUCTION_STEP1_KEY] = value; }
			get
			{
				if (!ObjectState.ContainsKey(ACTIVITY_INSTRUCTION_STEP1_KEY))
				{
					return null;
				}
				else
				{
					return (StepInstruction)ObjectState[ACTIVITY_INSTRUCTION_STEP1_KEY];
				}
			}
		}

		public StepInstruction InstructionStep2
		{
			set { this.ObjectState[ACTIVITY_INSTRUCTION_STEP2_KEY] = value; }
			get
			{
				if (!ObjectState.ContainsKey(ACTIVITY_INSTRUCTION_STEP2_KEY))
				{
					return null;
				}
				else
				{
					return (StepInstruction)ObjectState[ACTIVITY_INSTRUCTION_STEP2_KEY];
				}
			}
		}
		#endregion
	
		#region Properties

		/// <summary>
		/// Data cache property.
		/// Used to store the value of the AnswerListItem element in the box list which contains the correct solution to this exercise
		/// </summary>
		public AnswerListItem PhoneticWordBoxItem
		{
			// Returns null when nothing is stored, otherwise casts the stored object back to
			// AnswerListItem.
			get
			{
				if (!ObjectState.ContainsKey(WORD_BOX_ITEM_KEY))
				{
					return null;
				}
				else
				{
					return (AnswerListItem)ObjectState[WORD_BOX_ITEM_KEY];
				}
			}
			set
			{
				this.ObjectState[WORD_BOX_ITEM_KEY] = value;
			}
		}

		/// <summary>
		/// Data cache property.
		/// Used to store the id of the PhoneticWordBoxList
		/// </summary>
		public string TmmPhoneticWordChooseBoxList
		{
			// Returns null when absent, unlike IPAChar, which returns an empty string.
			get
			{
				if (!ObjectState.ContainsKey(CHOOSE_BOX_LIST_KEY))
				{
					return null;
				}
				else
				{
					return ObjectState[CHOOSE_BOX_LIST_KEY].ToString();
				}
			}
			set
			{
				this.ObjectState[CHOOSE_BOX_LIST_KEY] = value;
			}
		}
		#endregion

		/// <summary>
		/// Copies the four text fields of both step instructions into new StepInstruction objects,
		/// so the state holds only these strings and not the activity's own instruction objects.
		/// Both activity.InstructionStep1 and activity.InstructionStep2 are dereferenced.
		/// </summary>
		private void SaveInstrucntionStep(ActivityPronunciationPhoneme activity)
		{
			StepInstruction stepInstruction1 = new StepInstruction();
				stepInstruction1.SyntheticText = activity.InstructionStep1.SyntheticText;
				stepInstruction1.TipText = activity.InstructionStep1.TipText;
				stepInstruction1.TipTitle = activity.InstructionStep1.TipTitle;
				stepInstruction1.DetailedText = activity.InstructionStep1.DetailedText;

			StepInstruction stepInstruction2 = new StepInstruction();
				stepInstruction2.SyntheticText = activity.InstructionStep2.SyntheticText;
				stepInstruction2.TipText = activity.InstructionStep2.TipText;
				stepInstruction2.TipTitle = activity.InstructionStep2.TipTitle;
				stepInstruction2.DetailedText = activity.InstructionStep2.DetailedText;

			this.InstructionStep1 = stepInstruction1;
			this.InstructionStep2 = stepInstruction2;
		}
	
		#region OnActivityDataLoaded

		/// <summary>
		/// Stores the activity, its step instructions, its phonetic data and the url of its animation medium in the state.
		/// </summary>
		/// <param name="activityControl"></param>
		/// <param name="e"></param>
		public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityPronunciationPhoneme> e)
		{
			base.OnActivityDataLoaded(activityControl, e);

			// Stored only as a property, not in ObjectState.
			this.ActivityInstance = e.ActivityInstance;

			// Saving the component text in the state so to be reloaded after the interactive data refresh
			SaveInstrucntionStep(e.ActivityInstance);		

			// Turns the PhoneticAnimation medium into a URL with MediumUtility and stores it as
			// MediumReference.
			MediumReference = MediumUtility.GetMediumUrlAddress(e.ActivityInstance.PhoneticAnimation);
			PhoneticExplanation = e.ActivityInstance.PhoneticExplanation;
			IPAChar = e.ActivityInstance.IPAChar;
		}

		public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityPronunciationPhoneme> e)
		{
			base.OnSubActivityDataLoaded(sender, e);
        
			// Takes the first sub-activity, or null when the collection is empty.
			SubActivity = e.SubActivityDataCollection.Count > 0 ? e.SubActivityDataCollection[0] : null;
		
			// Only the first control is used, which matches MaxSubActivityControlNumberPerPage
			// being 1.
			PronunciationPhonemeSubActivityControl subActivityControl = e.SubActivityControls[0] as PronunciationPhonemeSubActivityControl;
			// The count is zero when the first control is not a
			// PronunciationPhonemeSubActivityControl, so the loop below does nothing.
			int count = subActivityControl != null ? e.SubActivityDataCollection.Count : 0;

			if (subActivityControl != null)
			{
				// Every data item goes to the same control; with three items, LoadData runs three
				// times on that one control.
				for (int i = 0; i < count; i++)
				{
					subActivityControl.LoadData(e.SubActivityDataCollection[i]);
				}
			}
		}

		public override void LoadControls()
		{
			base.LoadControls();

			DefaultMasterPage defaultMasterPage = Page.Master as DefaultMasterPage;
			// Sets the current discipline on the master page from RecoLanguageId.
			defaultMasterPage.DefineCurrentDiscipline(RecoLanguageId);

			// Passes the title label's client id to the extender; ActivityExtender must already be
			// assigned, which InitControlProperties does.
			this.ActivityExtender.ActivityTitleClientId = lblActivityTitle.ClientID;
		}

		protected override void InitControlProperties()
		{
			base.InitControlProperties();

			// The localized title is also copied into ActivityTitle.
			lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES");
			ActivityTitle = lblActivityTitle.Text;
			// Shows the conjugation tool and hides the pronunciation and play-sound tools for this
			// activity.
			tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
			tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = false;
			tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible =
				false;

			SubActivityVirtualPath = SUBACTIVITY_VPATH_PRONUNCIATION_PHONEME;
			// One sub-activity control per page; OnSubActivityDataLoaded reads only
			// SubActivityControls[0].
			MaxSubActivityControlNumberPerPage = 1;
			SubActivityContainer = pnlSubActivity;
			// A new extender is created on each call and replaces any previous one.
			ActivityExtender = new ActivityExtender();
		}
		#endregion
	}
}
