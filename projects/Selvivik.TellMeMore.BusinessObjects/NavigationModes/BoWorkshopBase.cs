using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessObjects;

using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using DFreeModeConfiguration = Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration;

using Selvivik.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
	public abstract partial class BoWorkshopBase
	{
		#region Private Members

		private DFreeModeConfiguration _freeModeConfiguration = null;
		private Collection<string> _interfaceLanguages = null;

		#endregion Private Members

		#region Protected & Public Members

		/// <summary>
		/// abstract get only property, used to retrieve the different activity type group names
		/// </summary>
		public abstract SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
		{
			get;
		}

		/// <summary>
		/// abstract get only property, used to retrieve the different activity type group presentation styles
		/// </summary>
		public abstract SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
		{
			get;
		}

		/// <summary>
		/// abstract get prop. Used to retrieve an ordered list of activity groups.
		/// Used to redesign how the activities with the same type should be arranged in a worshop.
		/// If this list is empty then the original order is retrieved from content.
		/// </summary>
		protected abstract Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
		{
			get;
		}

		/// <summary>
		/// abstract get prop. Used to retrieve an ordered list of activity types belonging to a activity group.
		/// Used to redesign how the activities with the same type should be arranged in a worshop.
		/// If this list is empty then the original order is retrieved from content.
		/// </summary>
		protected abstract SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
		{
			get;
		}

		#endregion Protected & Public Members	

		#region Protected & Public Properties

		protected Collection<string> InterfaceLanguages
		{
			get
			{
				return _interfaceLanguages;
			}
		}

		public DFreeModeConfiguration FreeModeConfiguration
		{
			get
			{
				// The configuration is loaded once per instance and cached. Any exception from the
				// load is treated as "not stored yet", so a fresh configuration is built from the
				// workshop classes and saved for the default product. If AddFreeModeConfiguration
				// throws, the field is already set, so this instance keeps using the built
				// configuration.
				if (_freeModeConfiguration == null)
				{
					SelvivikId productId = DaProductFactory.CreateFactory().GetDefaultProductId();

					try
					{
						_freeModeConfiguration = DaGeneralFactory.CreateFactory().GetFreeModeConfiguration(productId);
					}
					catch (Exception)
					{
						// configuration not available in the db, we add it
						_freeModeConfiguration = BuildFreeModeConfiguration();
						DaGeneralFactory.CreateFactory().AddFreeModeConfiguration(productId, _freeModeConfiguration);
					}
				}

				return _freeModeConfiguration;
			}
		}

		public SerializableDictionary<ActivityType, string> ActivityTypeNames
		{
			get
			{
				return FreeModeConfiguration.ActivityTypeNames;
			}
		}

		#endregion Protected & Public Properties


		/// <summary>
		/// Parameterless constructor
		/// </summary>
		protected BoWorkshopBase() 
		{
			_interfaceLanguages = new Collection<string>();
		}

		protected BoWorkshopBase(SelvivikId disciplineId, string interfaceLanguage) 
		{
			// Fallback translation languages come first, and the requested interface language is
			// expected at index 0, since GetLocalizedString and the resource lookups use only that
			// entry. The discipline's own language is appended as a last resort for LocalizedText
			// lookups, and only when it is not already present.
			_interfaceLanguages = FallbackLanguages.Instance.GetFallbackTranslationLanguages(interfaceLanguage);
			string disciplineLanguage = BoDiscipline.GetLanguageForDiscipline(disciplineId);
			if (!_interfaceLanguages.Contains(disciplineLanguage))
				_interfaceLanguages.Add(disciplineLanguage);
		}

		/// <summary>
		/// Copies one workshop's abstract settings into its slot of the stored configuration. The
		/// boWorkshop argument decides which subclass overrides are used.
		/// </summary>
		private void BuildWorkshopConfiguration(DFreeModeConfiguration.WorkshopConfiguration workshopConfiguration, BoWorkshopBase boWorkshop)
		{
			workshopConfiguration.ActivityTypeGroupNames = boWorkshop.BuildActivityTypeGroupNames();
			workshopConfiguration.ActivityTypeGroupPresentationStyles = boWorkshop.BuildActivityTypeGroupPresentationStyles();
			workshopConfiguration.OrderedActivityTypeGroups = boWorkshop.BuildOrderedActivityTypeGroups();
			workshopConfiguration.OrderedActivityTypes = boWorkshop.BuildOrderedActivityTypes();
		}

		/// <summary>
		/// Builds a new FreeModeConfiguration from the specialized BO workshops configs
		/// </summary>
		/// <returns></returns>
		protected DFreeModeConfiguration BuildFreeModeConfiguration()
		{
			DFreeModeConfiguration result = new DFreeModeConfiguration();

			// Every specialised workshop is created with its parameterless constructor, whose
			// language list is empty. That is enough here, because the Build* methods only produce
			// language-independent data such as string ids and orders.
			result.WorkshopNodes = BoWorkshops.BuildWorkshops();

			result.ActivityTypeNames = BuildActivityTypeNames();

			BoThematicWorkshop thematic = new BoThematicWorkshop();
			BuildWorkshopConfiguration(result.ThematicWorkshopConfiguration, thematic);

			BoBonusWorkshop bonus = new BoBonusWorkshop();
			BuildWorkshopConfiguration(result.BonusWorkshopConfiguration, bonus);

			BoGrammarWorkshop grammar = new BoGrammarWorkshop();
			BuildWorkshopConfiguration(result.GrammarWorkshopConfiguration, grammar);

			BoVocabularyWorkshop vocabulary = new BoVocabularyWorkshop();
			BuildWorkshopConfiguration(result.VocabularyWorkshopConfiguration, vocabulary);

			BoSpeakingWorkshop speaking = new BoSpeakingWorkshop();
			BuildWorkshopConfiguration(result.SpeakingWorkshopConfiguration, speaking);

			BoListeningWorkshop listening = new BoListeningWorkshop();
			BuildWorkshopConfiguration(result.ListeningWorkshopConfiguration, listening);

			BoWritingWorkshop writing = new BoWritingWorkshop();
			BuildWorkshopConfiguration(result.WritingWorkshopConfiguration, writing);

			BoCulturalWorkshop cultural = new BoCulturalWorkshop();
			BuildWorkshopConfiguration(result.CulturalWorkshopConfiguration, cultural);

			return result;
		}	

		/// <summary>
		/// virtual method, a daughter class could reimplement.
		/// Builds up ActivityTypeNames from constant values
		/// (language independant)
		/// </summary>
		/// <returns></returns>
		protected virtual SerializableDictionary<ActivityType, string> BuildActivityTypeNames()
		{
			// Several activity types share a resource id on purpose, for example Conjugation and
			// ConjugationTable. A type missing from this map gets an empty label from
			// GetActivityTypeText, and adding the same key twice would throw.
			SerializableDictionary<ActivityType, string> result = new SerializableDictionary<ActivityType, string>();

			// values are resource string ids
			result.Add(ActivityType.Undefined, "STR_xxxxxUndefined");	
			result.Add(ActivityType.DialogueWritingTest, "STR_DIALOG_EXPRESSION");
			result.Add(ActivityType.DialogueWriting, "STR_DIALOG_EXPRESSION");
			result.Add(ActivityType.DialogueComprehension, "STR_DIALOGUE_COMPREHENSION");
			result.Add(ActivityType.DialogueComprehensionReco, "STR_DIALOGUE_COMPREHENSION_Reco");
			result.Add(ActivityType.WordOrder, "STR_WORD_ORDER");
			result.Add(ActivityType.WordOrderReco, "STR_WORD_ORDER_RECO");
			result.Add(ActivityType.PronouncePhrases, "STR_PRONONCIATION_PHRASES");
			result.Add(ActivityType.FillInTheBlanksT, "STR_EXO_TYPE12");
			result.Add(ActivityType.WordAssociation, "STR_WORD_ASSOCIATION");
			result.Add(ActivityType.ClickOnGood, "STR_GRAMMAR_PRACTICE");
			result.Add(ActivityType.PronouncePhonemes, "STR_PRONONCIATION_PHONEMES");
			result.Add(ActivityType.PronounceWords, "STR_WORD_PRONUNCIATION");
			result.Add(ActivityType.CrosswordFlat, "STR_CROSSWORD_AUDIO");
			result.Add(ActivityType.CrosswordFlatText, "STR_CROSSWORD_TRANSLATE");
			result.Add(ActivityType.MediaWordAssociationReco, "STR_MEDIA_WORD_ASSOCIATION_RECO");
			result.Add(ActivityType.MediaWordAssociation, "STR_MEDIA_WORD_ASSOCIATION");						
			result.Add(ActivityType.RightWord, "STR_RIGHT_WORD");						
			result.Add(ActivityType.RightWordAudio, "STR_RIGHT_WORD_AUDIO");						
			result.Add(ActivityType.Dictation, "STR_DICTATION");
			result.Add(ActivityType.FillInTheBlanks, "STR_FILL_IN_THE_BLANKS");
			result.Add(ActivityType.MysteryPhrase, "STR_MYSTERY_PHRASE");
			result.Add(ActivityType.Conversation, "STR_CONVERSATION");
			result.Add(ActivityType.Riddle, "STR_RIDDLE");
			result.Add(ActivityType.Patchwork, "STR_PATCHWORK");
			result.Add(ActivityType.Questionnaire, "STR_QUESTIONNAIRE");
			result.Add(ActivityType.VideoActivity, "STR_VIDEO_ACTIVITY");
			result.Add(ActivityType.Undefined28, "STR_xxxx");
			result.Add(ActivityType.Explanation, "STR_EXPLANATIONS_ON_LANGUAGE");
			result.Add(ActivityType.Conjugation, "STR_CONJUGATION");
			result.Add(ActivityType.VocabularyToKnow, "STR_VOCABULARY_TO_KNOW");
			result.Add(ActivityType.ExplanationsToKnow, "STR_EXPLANATIONS_TO_KNOW");
			result.Add(ActivityType.Lexicon, "STR_GLOSSARY");
			result.Add(ActivityType.TextTransformation, "STR_TEXT_TRANSFORMATION");
			result.Add(ActivityType.Dubbing, "STR_DUBB");
			result.Add(ActivityType.ConjugationTable, "STR_CONJUGATION");
			result.Add(ActivityType.Writing, "STR_WRITING");
			result.Add(ActivityType.FilmSession, "STR_FILM_SESSION");
			result.Add(ActivityType.TopicWords, "STR_WORDS_AND_TOPICS");
			result.Add(ActivityType.Word, "STR_WORDS_AND_FUNCTIONS");
			result.Add(ActivityType.Glossary, "STR_GLOSSARY");
			result.Add(ActivityType.MapPlacement, "STR_MAP_PLACEMENT");
			result.Add(ActivityType.CulturalCards, "STR_CULTURAL_CARDS");
			result.Add(ActivityType.MapConsultation, "STR_MAP_CONSULTATION");
			result.Add(ActivityType.MixedWordsAudio, "STR_MIXED_WORDS_AUDIO");
			result.Add(ActivityType.CulturalCardsExploring, "STR_CULTURAL_CARDS");
			result.Add(ActivityType.MapConsultationEnd, "STR_MAP_CONSULTATION");
			result.Add(ActivityType.MixedWords, "STR_MIXED_WORDS");


			return result;
		}

		/// <summary>
		/// gets the ActivityTypeGroup text, according to the current interface language
		/// </summary>
		/// <param name="activityTypeGroup"></param>
		/// <returns></returns>
		protected string GetActivityTypeGroupText(ActivityTypeGroupType activityTypeGroup)
		{
			if (ActivityTypeGroupNames.ContainsKey(activityTypeGroup))
				return GetLocalizedString(ActivityTypeGroupNames[activityTypeGroup]);
			return string.Empty;
		}

		/// <summary>
		/// gets the ActivityTypeGroup presentation style.
		/// Used in the daughterclasses
		/// </summary>
		/// <param name="activityTypeGroup"></param>
		/// <returns></returns>
		protected string GetActivityTypeGroupPresentationStyle(ActivityTypeGroupType activityTypeGroup)
		{
			if (ActivityTypeGroupPresentationStyles.ContainsKey(activityTypeGroup))
				return ActivityTypeGroupPresentationStyles[activityTypeGroup];
			return string.Empty;
		}

		/// <summary>
		/// gets the ActivityType text, according to the current interface language
		/// used protected virtual in the daughterclasses
		/// </summary>
		/// <param name="activityType"></param>
		/// <returns></returns>
		protected virtual string GetActivityTypeText(ActivityType activityType)
		{
			if (ActivityTypeNames.ContainsKey(activityType))
				return GetLocalizedString(ActivityTypeNames[activityType]);
			return string.Empty;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected Collection<ActivityTypeGroupItem> GetActivityTypeGroupItemsFromData(Collection<ActivityTypeGroupData> activityTypeGroupDataList)
		{
			Collection<ActivityTypeGroupItem> result = new Collection<ActivityTypeGroupItem>();
			ActivityTypeGroupItem item;
			foreach (ActivityTypeGroupData activityTypeGroupData in activityTypeGroupDataList)
			{
				// Items within each group are reordered first, and then the groups themselves, so
				// both patterned orders are applied independently.
				item = GetActivityTypeGroupFromData(activityTypeGroupData);

				// set the items in a patterned order if needed
				item.ActivityTypeItems = GetReorderedActivityTypeItems(item.TypeOfActivityTypeGroup, item.ActivityTypeItems);
				result.Add(item);
			}

			// set the activity items in a patterned order if needed
			result = GetReorderedActivityTypeGroupItems(result);
			return result;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// puts the items in a patterned order if needed
		/// </summary>
		protected Collection<ActivityTypeGroupItem> GetReorderedActivityTypeGroupItems(Collection<ActivityTypeGroupItem> originalItems)
		{
			// An empty ordered list means the content order is kept, and the same collection
			// instance is returned, not a copy.
			if (OrderedActivityTypeGroups.Count == 0)
				return originalItems;

			Collection<ActivityTypeGroupItem> result = new Collection<ActivityTypeGroupItem>();
			// Working copy, so removing matched items never changes the caller's collection.
			Collection<ActivityTypeGroupItem> tempOriginalItems = new Collection<ActivityTypeGroupItem>();
			foreach (ActivityTypeGroupItem item in originalItems)
				tempOriginalItems.Add(item);

			// Each group type in the ordered list claims at most one item, the first match,
			// because of the break below. If two items share a group type, the second one is not
			// placed here and ends up among the leftovers.
			foreach (ActivityTypeGroupType activityTypeGroup in OrderedActivityTypeGroups)
			{
				// Linear scan per ordered group type, so with n items and k ordered types the work
				// is about n*k; this is fine for the handful of groups a workshop has.
				for (int i = 0; i < tempOriginalItems.Count; i++)
				{
					ActivityTypeGroupItem item = tempOriginalItems[i];
					if (item.TypeOfActivityTypeGroup == activityTypeGroup)
					{
						result.Add(item);
						tempOriginalItems.RemoveAt(i);
						break;
					}
				}
			}
			// Items whose group type is not in the ordered list keep their original relative order
			// and are appended after the ordered ones. For example, with order [B, A] and items A,
			// C, B the result is B, A, C.
			while (tempOriginalItems.Count > 0)
			{
				result.Add(tempOriginalItems[0]);
				tempOriginalItems.RemoveAt(0);
			}
			return result;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected Collection<ActivityTypeItem> GetReorderedActivityTypeItems(ActivityTypeGroupType activityTypeGroup, Collection<ActivityTypeItem> originalItems)
		{
			// Groups with no entry in OrderedActivityTypes keep the content order, and the caller
			// gets the same collection back.
			if (!OrderedActivityTypes.ContainsKey(activityTypeGroup))
				return originalItems;

			Collection<ActivityTypeItem> result = new Collection<ActivityTypeItem>();
			// This copy is consumed by the loop below, so the caller's collection is never
			// modified.
			foreach (ActivityTypeItem item in originalItems)
				result.Add(item);

			OrderedActivityTypes orderedActivityTypes = OrderedActivityTypes[activityTypeGroup];

			{
				Collection<ActivityTypeItem> tempResult = new Collection<ActivityTypeItem>();
				// Same rule as for groups: each listed activity type takes only its first matching
				// item. Duplicates and unlisted types fall through to the tail and keep their
				// original relative order.
				foreach (ActivityType activityType in orderedActivityTypes)
				{
					for (int i = 0; i < result.Count; i++)
					{
						ActivityTypeItem item = result[i];
						if (item.TypeOfActivity == activityType)
						{
							tempResult.Add(item);
							result.RemoveAt(i);
							break;
						}
					}
				}

				// add items which are not in the ordered list
				while (result.Count > 0)
				{
					tempResult.Add(result[0]);
					result.RemoveAt(0);
				}

				return tempResult;
			}
		}
	

		/// <summary>
		/// gets the translation for the given string id,
		/// with current interface language on top of the fallback language list.
		/// Returns fallback translation if any, or string id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected string GetLocalizedString(string id)
		{
			// A null or empty id gives an empty label, not a lookup.
			if (string.IsNullOrEmpty(id))
				return string.Empty;

			// Only the first language is passed here, so this lookup depends on the language list
			// being non-empty. With the parameterless constructor the list is empty and indexing
			// it throws ArgumentOutOfRangeException.
			return Strings.Instance.GetString(id, _interfaceLanguages[0]);
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected TopicItem GetTopicItemFromData(TopicData data)
		{
			TopicItem item = new TopicItem();
			item.Id = data.Id;
			// When a record has no resource id, its label comes from its stored per-language
			// texts, tried across the whole fallback list. When it has one, the id is looked up by
			// number if it parses as an int, and otherwise by name. For example, "1234" uses the
			// numeric overload, while "STR_RIDDLE" uses the string overload.
			if (string.IsNullOrEmpty(data.ResourceStringId))
			{
				item.Text = data.LocalizedText.GetStringForLanguages(_interfaceLanguages);
			}
			else
			{
				int resourceId = 0;
				if (int.TryParse(data.ResourceStringId, out resourceId))
					item.Text = Strings.Instance.GetString(resourceId, _interfaceLanguages[0]);
				else
					item.Text = Strings.Instance.GetString(data.ResourceStringId, _interfaceLanguages[0]);
			}
			item.Icon = data.Icon;
			item.TypeOfActivity = data.TypeOfActivity;
			item.ActivityInstanceId = data.ActivityInstanceId;
			return item;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected CategoryItem GetCategoryItemFromData(CategoryData data)
		{
			CategoryItem item = new CategoryItem();
			item.Id = data.Id;
			// Same rules as in GetTopicItemFromData: stored texts are used when there is no
			// resource id, and otherwise the lookup is numeric when the id parses as an int and by
			// name when it does not.
			if (string.IsNullOrEmpty(data.ResourceStringId))
			{
				item.Text = data.LocalizedText.GetStringForLanguages(_interfaceLanguages);
			}
			else
			{
				int resourceId = 0;
				if (int.TryParse(data.ResourceStringId, out resourceId))
					item.Text = Strings.Instance.GetString(resourceId, _interfaceLanguages[0]);
				else
					item.Text = Strings.Instance.GetString(data.ResourceStringId, _interfaceLanguages[0]);
			}
			return item;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected Collection<CategoryItem> GetCategoryItemsFromData(Collection<CategoryData> categoryDataList)
		{
			Collection<CategoryItem> items = new Collection<CategoryItem>();
			foreach (CategoryData categoryData in categoryDataList)
			{
				items.Add(GetCategoryItemFromData(categoryData));
			}
			return items;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected ActivityTypeItem GetActivityTypeItemFromData(ActivityTypeData data)
		{
			ActivityTypeItem item = new ActivityTypeItem();
			item.TypeOfActivity = data.TypeOfActivity;
			item.Text = GetActivityTypeText(item.TypeOfActivity);
			item.Count = data.ActivityInstancesCount;

			// Explanation and Glossary have no validation, so both percentages are set to -1 as a
			// "not applicable" marker, not computed.
			switch (item.TypeOfActivity)
			{
				case ActivityType.Explanation:
				case ActivityType.Glossary:   // No Done or Correct info in GLOSSARY No validation
					item.PercentDone.Value = -1d;
					item.PercentCorrect.Value = -1d;
					break;
				default:
					// Done is measured against Total, but Correct is measured against Done, not
					// Total. For example, 10 total, 4 done and 3 correct gives 40% done and 75%
					// correct.
					item.PercentDone = BoTrackingPercent.GetTrackingPercent(data.Items.Done, data.Items.Total, _interfaceLanguages[0]);
					item.PercentCorrect = BoTrackingPercent.GetTrackingPercent(data.Items.Correct, data.Items.Done, _interfaceLanguages[0]);
					break;
			}

			return item;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected ActivityTypeGroupItem GetActivityTypeGroupFromData(ActivityTypeGroupData data)
		{
			ActivityTypeGroupItem result = new ActivityTypeGroupItem();

			result.TypeOfActivityTypeGroup = data.TypeOfActivityTypeGroup;
			result.PresentationStyle = GetActivityTypeGroupPresentationStyle(result.TypeOfActivityTypeGroup);
			result.Text = GetActivityTypeGroupText(result.TypeOfActivityTypeGroup);

			foreach (ActivityTypeData activityTypeData in data.ActivityTypeDataList)
			{
				result.ActivityTypeItems.Add(GetActivityTypeItemFromData(activityTypeData));
			}
			return result;
		}

		/// <summary>
		/// generic method used in the daughterclasses
		/// </summary>
		protected CategoryTypeGroupItem GetCategoryTypeGroupFromData(CategoryTypeGroupData data)
		{
			CategoryTypeGroupItem item = new CategoryTypeGroupItem();
			item.Id = data.Id;
			// Category groups take their label only from stored localized text, unlike the other
			// items, which can also use a resource id.
			item.Text = data.LocalizedText.GetStringForLanguages(_interfaceLanguages);
			foreach (ActivityTypeData activityTypeData in data.ActivityTypeDataList)
			{
				item.ActivityTypeItems.Add(GetActivityTypeItemFromData(activityTypeData));
			}
			return item;
		}
	}
}
