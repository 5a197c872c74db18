/*
 * Configures the speaking variant of a free-mode workshop and fetches its navigation data through
 * the speaking data-access factory. The Build overrides define three activity-type groups in the
 * order Support, LinkedExercises, LanguageLab, and each group has a name string, a presentation
 * style string and an ordered list of activity types. The overriding properties read these kinds
 * of values from the speaking workshop configuration instead of calling the builders. The query
 * methods take a category, then a topic, then a group and activity type as arguments. Each one
 * wraps a single level in a LevelRange and calls a new DaSpeakingFactory.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// BO model for a speaking workshop, a variant of free mode, which
    /// presents the various course components in a certain order.
    /// </summary>
    public class BoSpeakingWorkshop : BoWorkshopBase
    {
        #region Properties

        // Inherited
        public override SerializableDictionary
            <ActivityTypeGroupType, string> ActivityTypeGroupNames
        {
            // Reads the speaking configuration on every access instead of calling
            // BuildActivityTypeGroupNames.
            get
            {
                return FreeModeConfiguration.SpeakingWorkshopConfiguration.
                                                          ActivityTypeGroupNames;
            }
        }

        // Inherited
        public override SerializableDictionary
            <ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
        {
            get
            {
                return FreeModeConfiguration.SpeakingWorkshopConfiguration.
                                                   ActivityTypeGroupPresentationStyles;
            }
        }

        // Inherited
        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get
            {
                // Group display order comes from configuration, not from the collection
                // BuildOrderedActivityTypeGroups returns on this instance.
                return FreeModeConfiguration.SpeakingWorkshopConfiguration.
                                                        OrderedActivityTypeGroups;
            }
        }

        // Inherited
        protected override SerializableDictionary
            <ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
            get
            {
                return FreeModeConfiguration.SpeakingWorkshopConfiguration.
                                                              OrderedActivityTypes;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Leaves discipline and interface language to whatever the parameterless base constructor
        /// sets.
        /// </summary>
        public BoSpeakingWorkshop() : base() { }

        /// <summary>
        /// Creates a speaking workshop object with the given discipline (course)
        /// and the interfaceLanguage, to be used in data lookup. The interface
        /// language should be the same for a single instance.
        /// </summary>
        public BoSpeakingWorkshop(SelvivikId disciplineId, string interfaceLanguage) :
            base(disciplineId, interfaceLanguage) { }

        #endregion // Constructors

        #region Methods

        // Inherited
        protected override SerializableDictionary
            <ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
        {
            // Each call builds a new dictionary, so a caller may change it without affecting later
            // builds.
            SerializableDictionary<ActivityTypeGroupType, string> localActivityGroupNames =
                new SerializableDictionary<ActivityTypeGroupType, string>();

            // Each group in BuildOrderedActivityTypeGroups gets exactly one string identifier,
            // three in all.
            localActivityGroupNames.Add(ActivityTypeGroupType.Support,
                "STR_SPEAK_WORKSHOP_SUPPORT");
            localActivityGroupNames.Add(ActivityTypeGroupType.LinkedExercises,
                "STR_WORKSHOPS_LINKED_EXERCICES");
            // LanguageLab is the group the listening workshop does not define, and it comes last
            // in the group order.
            localActivityGroupNames.Add(ActivityTypeGroupType.LanguageLab,
                "STR_LANGUAGE_LAB");
            return localActivityGroupNames;
        }

        // Inherited
        protected override SerializableDictionary
            <ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
        {
            SerializableDictionary<ActivityTypeGroupType, string>
                localActivityTypeGroupPresentationStyle =
                new SerializableDictionary<ActivityTypeGroupType, string>();

            // Every group has a non-empty style, including LinkedExercises, which the listening
            // workshop leaves empty.
            localActivityTypeGroupPresentationStyle.Add(ActivityTypeGroupType.Support,
                "Speaking_Support");
            localActivityTypeGroupPresentationStyle.Add(ActivityTypeGroupType.
                LinkedExercises,
                "Speaking_LinkedExercises");
            // LanguageLab is given the "Speaking_Library" style, whose name does not follow the
            // group name the way the other two do.
            localActivityTypeGroupPresentationStyle.Add(ActivityTypeGroupType.LanguageLab,
                "Speaking_Library");

            return localActivityTypeGroupPresentationStyle;
        }

        // Inherited
        protected override Collection<ActivityTypeGroupType>
            BuildOrderedActivityTypeGroups()
        {
            // Insertion order is the group order: Support at 0, LinkedExercises at 1, LanguageLab
            // at 2.
            Collection<ActivityTypeGroupType> orderedTypeGroup =
                new Collection<ActivityTypeGroupType>();

            orderedTypeGroup.Add(ActivityTypeGroupType.Support);
            orderedTypeGroup.Add(ActivityTypeGroupType.LinkedExercises);
            orderedTypeGroup.Add(ActivityTypeGroupType.LanguageLab);

            return orderedTypeGroup;
        }

        /// <summary>
        /// The three groups get two, five and four activity types, and no type appears in more than
        /// one group; the reading types belong to LinkedExercises and LanguageLab.
        /// </summary>
        protected override SerializableDictionary
            <ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
        {
            var localOrderedActivityTypes = new SerializableDictionary
                <ActivityTypeGroupType, OrderedActivityTypes>();

            var orderedActivityTypes = new OrderedActivityTypes();
            orderedActivityTypes.Add(ActivityType.SpeakingListenUp);
            orderedActivityTypes.Add(ActivityType.SpeakingListenAndRecord);
            //Don't put anything after Support subactivities
            localOrderedActivityTypes.Add(ActivityTypeGroupType.Support, orderedActivityTypes);

            // A new list is assigned before each further group, so the list already stored under
            // Support keeps only its two types.
            orderedActivityTypes = new OrderedActivityTypes();
            orderedActivityTypes.Add(ActivityType.SpeakingRepeat);
            orderedActivityTypes.Add(ActivityType.SpeakingRetzViewsWise);
            orderedActivityTypes.Add(ActivityType.SpeakingFindCorrectAnswer);
            orderedActivityTypes.Add(ActivityType.ReadingListen);
            orderedActivityTypes.Add(ActivityType.ReadingComprehension);

            //Don't put anything after LinkedExcercises subactivities
            localOrderedActivityTypes.Add(ActivityTypeGroupType.LinkedExercises,
                orderedActivityTypes);

            // A fresh list again, so the five LinkedExercises types stay separate from the
            // LanguageLab ones.
            orderedActivityTypes = new OrderedActivityTypes();
            orderedActivityTypes.Add(ActivityType.SpeakingRetz);
            orderedActivityTypes.Add(ActivityType.SpeakingBadSentence);
            orderedActivityTypes.Add(ActivityType.SpeakingSimon);
            orderedActivityTypes.Add(ActivityType.ReadingFreeChoice);

            localOrderedActivityTypes.Add(ActivityTypeGroupType.LanguageLab,
                orderedActivityTypes);
            return localOrderedActivityTypes;
        }

        /// <summary>
        /// Gets the communication medium category items.
        /// </summary>
        /// <param name="disciplineId">The discipline (course) identifier.</param>
        /// <param name="level">
        /// Level which the result should be basing upon
        /// </param>
        public Collection<CategoryItem> GetCommunicationMediumItems(
                                                SelvivikId disciplineId, SelvivikId level)
        {
            // The single level id is turned into the range the data layer filters on.
            var localLevelRange = new LevelRange(level);
            // The disciplineId argument, not a value from the constructor, is what reaches the
            // data layer, together with the instance's InterfaceLanguages.
            Collection<CategoryData> localSpeakingCategoryData =
                DaSpeakingFactory.CreateFactory().GetCommunicationMediumItems(
                localLevelRange, disciplineId, InterfaceLanguages);
            return GetCategoryItemsFromData(localSpeakingCategoryData);
        }

        public Collection<TopicItem> GetTopics(SelvivikId disciplineId,
                                               SelvivikId level,
                                               SelvivikId categoryId)
        {
            var localLevelRange = new LevelRange(level);
            // The categoryId is expected to be a communication-medium category such as those
            // GetCommunicationMediumItems returns, because the lookup is for communication-medium
            // topics.
            Collection<TopicData> topics = DaSpeakingFactory.CreateFactory()
                .GetCommunicationMediumTopics(localLevelRange, disciplineId,
                                                  categoryId, InterfaceLanguages);
            var localTopicItems = new Collection<TopicItem>();

            // Converts each TopicData in the data layer's order; no topics gives an empty
            // collection.
            foreach (TopicData topicData in topics)
            {
                localTopicItems.Add(GetTopicItemFromData(topicData));
            }
            return localTopicItems;
        }

        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(
                                                                SelvivikId userId,
                                                                SelvivikId disciplineId,
                                                                SelvivikId level,
                                                                SelvivikId topicId)
        {
            var localLevelRange = new LevelRange(level);

            // The user id goes last here, after the topic id, while GetActivities below takes the
            // user id before the topic id.
            Collection<ActivityTypeGroupData> activityTypeGroupData =
                DaSpeakingFactory.CreateFactory().GetActivitiesGroups(
                localLevelRange, disciplineId, topicId, userId);

            // The inherited helper turns the group data into items; the result is returned without
            // further filtering.
            Collection<ActivityTypeGroupItem> activityTypeGroupItems =
                GetActivityTypeGroupItemsFromData(activityTypeGroupData);

            return activityTypeGroupItems;
        }

        public Collection<ActivityInstanceItem>
            GetActivityInstanceIds(SelvivikId userId,
                                   SelvivikId disciplineId,
                                   SelvivikId level,
                                   SelvivikId topicId,
                                   ActivityTypeGroupType
                                   activityTypeGroup,
                                   ActivityType
                                   activityType)
        {
            var localLevelRange = new LevelRange(level);

            // The data layer already returns ActivityInstanceItem objects, so they are handed back
            // without conversion, filtered by group and activity type.
            Collection<ActivityInstanceItem> activityInstanceItems =
                DaSpeakingFactory.CreateFactory().GetActivities(localLevelRange,
                                                                disciplineId,
                                                                userId,
                                                                topicId,
                                                                activityTypeGroup,
                                                                activityType);
            return activityInstanceItems;
        }
        #endregion // Methods
    }
}
