using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;

using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Vocabulary flavour of the workshop: it fixes the exercise groups, their string ids, styles
    /// and order, and fetches the vocabulary tree (categories, families, sub-families, exercises)
    /// for a discipline and level.
    /// </summary>
    [Serializable]
	public class BoVocabularyWorkshop : BoWorkshopBase
    {
        #region Overriden properties
        /// <summary>
        /// Gets the Ids for the activity type group names (Strings)
        /// </summary>
		[Browsable(false)]
		public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
		{
			get
			{
                // Reads the shared vocabulary workshop configuration rather than calling
                // BuildActivityTypeGroupNames, so every instance returns the same dictionary
                // object.
                return FreeModeConfiguration.VocabularyWorkshopConfiguration.ActivityTypeGroupNames;
			}
		}

        /// <summary>
        /// Gets the presentation styles for the activity type groups
        /// </summary>
		[Browsable(false)]
		public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
		{
			get
			{
                // Same source as the names: styles come from the shared configuration, not from
                // this instance's Build method.
                return FreeModeConfiguration.VocabularyWorkshopConfiguration.ActivityTypeGroupPresentationStyles;
			}
		}
		
		[Browsable(false)]
        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get
            {
                // The display order of groups comes from the configuration; the local Build method
                // is not called here.
                return FreeModeConfiguration.VocabularyWorkshopConfiguration.OrderedActivityTypeGroups;
            }
        }

		[Browsable(false)]
		protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
			get
			{
                // Per-group activity type order, read from the same shared configuration.
                return FreeModeConfiguration.VocabularyWorkshopConfiguration.OrderedActivityTypes;
			}
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public BoVocabularyWorkshop() { }

		/// <summary>
        /// Initializes a new instance of the VocabularyWorkshop class
		/// </summary>
        /// <param name="disciplineId">The discipline ID</param>
        /// <param name="interfaceLanguage">The interface language</param>
		public BoVocabularyWorkshop(SelvivikId disciplineId, string interfaceLanguage)
            : base(disciplineId, interfaceLanguage)
        {
        }
        #endregion

  		#region Protected overriden methods
		/// <summary>
        /// Builds the activity type group names
		/// </summary>
		/// <returns>The activity type group names</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Used as a BindableProperty")]
		protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
		{
			// A fresh dictionary on every call; adding the same group twice would throw, so each
			// group appears once.
			SerializableDictionary<ActivityTypeGroupType, string> localActivityTypeGroupNames = new SerializableDictionary<ActivityTypeGroupType, string>();

			// Supported by
			localActivityTypeGroupNames.Add(ActivityTypeGroupType.Exercises, "STR_VOCABULARY_WORKSHOP_SUPPORT");
			// Linked exercises
			localActivityTypeGroupNames.Add(ActivityTypeGroupType.LinkedExercises, "STR_WORKSHOPS_LINKED_EXERCICES");

			// Values are string resource ids, not display text; they must be resolved in the
			// interface language.
			return localActivityTypeGroupNames;
		}
		
		/// <summary>
        /// Builds the presentation style for activity type groups
		/// </summary>
		/// <returns>The activity type group presentation styles</returns>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Used as a BindableProperty")]
		protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
		{
			// Each group gets one style key; a group with no entry here has no vocabulary style.
			SerializableDictionary<ActivityTypeGroupType, string> localActivityTypeGroupPresentationStyles = new SerializableDictionary<ActivityTypeGroupType, string>();

			// Presentation styles
			localActivityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.Exercises, "Vocabulary_Library");
			// The style strings are matched by name elsewhere, so renaming one here breaks the
			// look of that group.
			localActivityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.LinkedExercises, "Vocabulary_LinkedExercises");

			return localActivityTypeGroupPresentationStyles;
		}

		/// <summary>
        /// Builds the ordered list of activity type groups
		/// </summary>
		/// <returns>The ordered list of activity type groups</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Used as a BindableProperty")]
		protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
		{
			// Collection order is the order in which groups are shown: Exercises first, then
			// LinkedExercises.
			Collection<ActivityTypeGroupType> localOrderedActivityTypeGroups = new Collection<ActivityTypeGroupType>();
			localOrderedActivityTypeGroups.Add(ActivityTypeGroupType.Exercises);
            localOrderedActivityTypeGroups.Add(ActivityTypeGroupType.LinkedExercises);

			return localOrderedActivityTypeGroups;
		}

		/// <summary>
        /// Builds the ordered list of activity types by activity type group
		/// </summary>
		/// <returns>The ordered list of activity types by activity type group</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Used as a BindableProperty")]
		protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
		{
			// Maps a group to its activity types; the order of Add calls inside each list is the
			// display order.
			SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> localOrderedActivityTypes = new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes>();

			// Exercises
			OrderedActivityTypes exercises = new OrderedActivityTypes();
			// Nine exercise kinds, shown in this order; inserting one here moves every later entry
			// down one place.
			exercises.Add(ActivityType.SoundWordPair);
			exercises.Add(ActivityType.Synonyms);
			exercises.Add(ActivityType.CrosswordGame);
			exercises.Add(ActivityType.FindThePairsGame);
            exercises.Add(ActivityType.FillWordPairHoles);
			exercises.Add(ActivityType.SentenceAndSoundWord);
			exercises.Add(ActivityType.MultipleLanguageWordList);
			exercises.Add(ActivityType.PossibleTranslations);
			exercises.Add(ActivityType.WordsInContext);
            // This list is stored under the Exercises key.
            localOrderedActivityTypes.Add(ActivityTypeGroupType.Exercises, exercises);

            // LinkedExercises
            OrderedActivityTypes linkedExercises = new OrderedActivityTypes();
            // ApplicationPointer is the only entry in this list.
            linkedExercises.Add(ActivityType.ApplicationPointer);
            // This single-entry list is stored under the LinkedExercises key.
            localOrderedActivityTypes.Add(ActivityTypeGroupType.LinkedExercises, linkedExercises);
            
            return localOrderedActivityTypes;
		}		
		#endregion

		#region Public methods
		/// <summary>
		/// Returns the top-level vocabulary categories for the level, with labels in the instance's
		/// interface languages.
		/// </summary>
		public Collection<CategoryItem> GetCategories(SelvivikId disciplineId, SelvivikId level)
        {
			// The single level is widened to a range before querying; every fetch in this class
			// does the same.
			TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
			// A new data access factory is created on each call; nothing is cached between calls.
			Collection<CategoryData> primaryCategories = TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetPrimaryCategoryItems(levelRange, disciplineId, this.InterfaceLanguages);
			return GetCategoryItemsFromData(primaryCategories);
        }

        /// <summary>
        /// It performs the payload for getting the families.
        /// </summary>
        /// <param name="disciplineId">The discipline id</param>
		/// <param name="level">The level</param>
		/// <param name="categoryId">The category id</param>
        public Collection<CategoryItem> GetFamilies(SelvivikId disciplineId, SelvivikId level, SelvivikId categoryId)
        {
			// Same level range as for categories, so families and their category stay in step.
			TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
			// Here the parent id is the category; sub-families reuse this same query with a family
			// id as parent.
			Collection<CategoryData> Families = TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetLexicalFamilyItems(levelRange, disciplineId, categoryId, this.InterfaceLanguages);

			return GetCategoryItemsFromData(Families);
        }       

        /// <summary>
        /// It performs the payload for getting the subfamilies.
        /// </summary>
        /// <param name="disciplineId">The discipline id</param>
        /// <param name="level">The level</param>
        /// <param name="familyId">The family id</param>
        public Collection<CategoryItem> GetSubfamilies(SelvivikId disciplineId, SelvivikId level, SelvivikId familyId)
        {
			// Sub-families are fetched with the same range rule as families.
			TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
			// Same data call as GetFamilies; only the parent id differs.
			Collection<CategoryData> subfamilies = TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetLexicalFamilyItems(levelRange, disciplineId, familyId, this.InterfaceLanguages);

			return GetCategoryItemsFromData(subfamilies);
        }
        
		/// <summary>
		/// Returns the id of the trivia family for the level, or SelvivikId.Empty when none exists.
		/// </summary>
		public SelvivikId GetDidYouKnowFamilyId(SelvivikId disciplineId, SelvivikId level)
        {
            TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
            Collection<CategoryData> families = TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetDidYouKnowItems(levelRange, disciplineId, this.InterfaceLanguages);

            // No trivia family for this level and discipline: callers must test for Empty rather
            // than expect an exception.
            if (families.Count == 0)
            {
                return SelvivikId.Empty;
            }
            // Only the first item is used; any further items returned are ignored.
            return families[0].Id;
        }

        /// <summary>
        /// It performs the payload for getting the activity type groups.
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="disciplineId">The discipline id</param>
        /// <param name="level">The level</param>
        /// <param name="familyOrSubfamilyId">The family or subfamily id</param>
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId familyOrSubfamilyId)
        {
			// Unlike the category queries, this one takes the user id, so group data can differ
			// per learner.
			TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
			// No interface languages are passed, so group labels come from this class's names, not
			// from the data layer.
			Collection<ActivityTypeGroupData> activityTypeGroups = TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetActivitiesGroups(levelRange, disciplineId, familyOrSubfamilyId, userId);

			// The raw data is turned into items by the base class helper.
			return GetActivityTypeGroupItemsFromData(activityTypeGroups);
		}

        /// <summary>
        /// It performs the payload for getting the activity instance ids.
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="disciplineId">The discipline id</param>
        /// <param name="level">The level</param>
        /// <param name="familyOrSubfamilyId">The family or subfamily id</param>
        /// <param name="activityTypeGroup">The activity type group</param>
        /// <param name="activityType">The activity type</param>
        public Collection<ActivityInstanceItem> GetActivityInstanceIds(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId familyOrSubfamilyId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
		{
			// The same level range is used, so the instances match the groups returned for that
			// family.
			TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange levelRange = new TellMeMore.DataAccess.NavigationModes.FreeMode.LevelRange(level);
			// Items come straight from the data layer with no conversion; the group and type given
			// select a single list.
			return TellMeMore.DataAccess.NavigationModes.FreeMode.DaVocabularyFactory.CreateFactory().GetActivities(levelRange, disciplineId, userId, familyOrSubfamilyId, activityTypeGroup, activityType);
		}
		#endregion
    }
}
