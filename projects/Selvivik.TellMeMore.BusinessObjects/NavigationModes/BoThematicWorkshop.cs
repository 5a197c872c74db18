/*
 * Supplies the layout and data queries for a thematic workshop, in which activities are sorted
 * into six thematic activity type groups. The four Build methods each return a new object: a
 * resource key for each group, a style name for each group, the order of the groups, and the order
 * of activity types inside each group. The public and protected properties do not call these Build
 * methods; they read the matching members of FreeModeConfiguration.ThematicWorkshopConfiguration.
 * The query methods each create a fresh DaThematicFactory and pass a single level to it as a
 * LevelRange. They turn the data objects they get back into business items through inherited
 * helpers, except GetActivityInstanceIds, which returns the data layer's items as they come.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessObjects.Navigation;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// BO that handles the "Thematic Approach" workshop
    /// </summary>
    public class BoThematicWorkshop : BoWorkshopBase
    {
        #region public properties
        /// <summary>
        /// Reads the shared thematic workshop configuration on every access, so a change in
        /// BuildActivityTypeGroupNames shows here only if that configuration holds the Build
        /// result.
        /// </summary>
        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
        {
            get
            {
                return FreeModeConfiguration.ThematicWorkshopConfiguration.ActivityTypeGroupNames;
            }
        }
        /// <summary>
        /// Comes from the same shared configuration object as the names, keyed by the same group
        /// types.
        /// </summary>
        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
        {
            get
            {
                return FreeModeConfiguration.ThematicWorkshopConfiguration.ActivityTypeGroupPresentationStyles;
            }
        }
        #endregion

        #region protected properties
        /// <summary>
        /// The order of the groups is whatever the configured collection holds; the class keeps no
        /// copy of its own.
        /// </summary>
        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get
            {
                return FreeModeConfiguration.ThematicWorkshopConfiguration.OrderedActivityTypeGroups;
            }
        }
        /// <summary>
        /// Gives, for each group, the configured ordering of the activity types it contains.
        /// </summary>
        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
            get
            {
                return FreeModeConfiguration.ThematicWorkshopConfiguration.OrderedActivityTypes;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BoThematicWorkshop()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="disciplineId">Id of the curent discipline</param>
        /// <param name="interfaceLanguage">Interface Language Id</param>
        public BoThematicWorkshop(SelvivikId disciplineId, string interfaceLanguage)
            : base(disciplineId, interfaceLanguage)
        {
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Builds the activity type group names
        /// </summary>
        /// <returns></returns>
        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
        {
            // The values are resource string keys, not display text, and each of the six thematic
            // groups gets exactly one key.
            SerializableDictionary<ActivityTypeGroupType, string> activityTypeGroupNames = new SerializableDictionary<ActivityTypeGroupType, string>();

            // ThematicSupport gets a name even though GetActivityTypeGroups drops that group from
            // the list it returns.
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicSupport, "STR_THEMATIC_WORKSHOP_SUPPORT_Title");
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicGrammarLinkedExercices, "STR_THEMATIC_WORKSHOP_GRAMMATIC_LINKED_EXERCICES");
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicVocabularyLinkedExercices, "STR_THEMATIC_WORKSHOP_VOCABULARY_LINKED_EXERCICES");
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicSpeakingTraining, "STR_THEMATIC_WORKSHOP_ORAL_TRAINING");
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicLessonsExplanation, "STR_THEMATIC_WORKSHOP_LESSONS_EXPLANATION");
            activityTypeGroupNames.Add(ActivityTypeGroupType.ThematicFurthermore, "STR_THEMATIC_WORKSHOP_FURTHER");

            return activityTypeGroupNames;
        }

        /// <summary>
        /// Builds the activity type group presentation styles
        /// </summary>
        /// <returns></returns>
        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
        {
            // Maps the same six groups to style names; the key order here does not define display
            // order, which BuildOrderedActivityTypeGroups sets.
            SerializableDictionary<ActivityTypeGroupType, string> activityTypeGroupPresentationStyles = new SerializableDictionary<ActivityTypeGroupType, string>();

            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicSupport, "Thematic_Support");
            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicGrammarLinkedExercices, "Thematic_Grammar");
            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicVocabularyLinkedExercices, "Thematic_Vocabulary");
            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicSpeakingTraining, "Thematic_Speaking");
            // The lessons explanation group uses the style name "Thematic_Library", which does not
            // follow its group name.
            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicLessonsExplanation, "Thematic_Library");
            activityTypeGroupPresentationStyles.Add(ActivityTypeGroupType.ThematicFurthermore, "Thematic_Furthermore");

            return activityTypeGroupPresentationStyles;
        }
        /// <summary>
        /// Builds the ordered activity type groups
        /// </summary>
        /// <returns></returns>
        protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
        {
            // Collection keeps insertion order, so moving these Add calls changes the group order:
            // Support, LessonsExplanation, Vocabulary, Grammar, Furthermore, then Speaking.
            Collection<ActivityTypeGroupType> orderedActivityTypeGroups = new Collection<ActivityTypeGroupType>();
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicSupport);
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicLessonsExplanation);
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicVocabularyLinkedExercices);
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicGrammarLinkedExercices);
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicFurthermore);
            orderedActivityTypeGroups.Add(ActivityTypeGroupType.ThematicSpeakingTraining);
            return orderedActivityTypeGroups;
        }
        /// <summary>
        /// Builds the ordered activity types
        /// </summary>
        /// <returns></returns>
        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
        {
            // Only five groups get an entry here; ThematicSupport has none, so a lookup for it in
            // this dictionary finds nothing.
            SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> orderedActivityTypes = new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes>();

            // ThematicVocabularyLinkedExercices
            OrderedActivityTypes orderedTypes1 = new OrderedActivityTypes();
            // The vocabulary group lists sixteen activity types, in the order of these Add calls.
            orderedTypes1.Add(ActivityType.Entrainement_Oral_Interactif);
            orderedTypes1.Add(ActivityType.Entrainement_Textuel_Interactif);
            orderedTypes1.Add(ActivityType.Wordcamps_Vocabulary);
            orderedTypes1.Add(ActivityType.Wordcamps_Crosswords);
            orderedTypes1.Add(ActivityType.Wordcamps_WordGame);
            orderedTypes1.Add(ActivityType.Wordcamps_WordDefinition);
            orderedTypes1.Add(ActivityType.Wordcamps_VocabularyActivationExercise);
            orderedTypes1.Add(ActivityType.Wordcamps_SpeakAndWrite);
            orderedTypes1.Add(ActivityType.Wordcamps_WordDrill);
            orderedTypes1.Add(ActivityType.TableSynoptique);
            orderedTypes1.Add(ActivityType.QuizRule);
            orderedTypes1.Add(ActivityType.QuizRealia);
            orderedTypes1.Add(ActivityType.DeclarativesRegister);
            orderedTypes1.Add(ActivityType.Wordcamps_MemorisationImages);
            orderedTypes1.Add(ActivityType.Wordcamps_MemorisationWords);
            orderedTypes1.Add(ActivityType.Wordcamps_MatchingGame);
            orderedActivityTypes.Add(ActivityTypeGroupType.ThematicVocabularyLinkedExercices, orderedTypes1);

            // ThematicGrammarLinkedExercices
            OrderedActivityTypes orderedTypes2 = new OrderedActivityTypes();
            orderedTypes2.Add(ActivityType.Grammar_Go);
            // Wordcamps_SpeakAndWrite, Wordcamps_WordDrill, TableSynoptique, QuizRule and
            // DeclarativesRegister also appear in the vocabulary list, so one activity type can
            // sit in more than one group.
            orderedTypes2.Add(ActivityType.Wordcamps_SpeakAndWrite);
            orderedTypes2.Add(ActivityType.Wordcamps_WordDrill);
            orderedTypes2.Add(ActivityType.Grammar_Crosswords);
            orderedTypes2.Add(ActivityType.TableSynoptique);
            orderedTypes2.Add(ActivityType.QuizRule);
            orderedTypes2.Add(ActivityType.DeclarativesRegister);
            orderedTypes2.Add(ActivityType.GrammarMonster);
            orderedTypes2.Add(ActivityType.Grammar_Steps);
            orderedActivityTypes.Add(ActivityTypeGroupType.ThematicGrammarLinkedExercices, orderedTypes2);

            // ThematicSpeakingTraining
            OrderedActivityTypes orderedTypes3 = new OrderedActivityTypes();
            // The speaking training group contains video and dialogue activity types, five in this
            // order.
            orderedTypes3.Add(ActivityType.VideoGame);
            orderedTypes3.Add(ActivityType.Documentary);
            orderedTypes3.Add(ActivityType.Drama);
            orderedTypes3.Add(ActivityType.Dialogues);
            orderedTypes3.Add(ActivityType.CelebritiesInterviews);
            orderedActivityTypes.Add(ActivityTypeGroupType.ThematicSpeakingTraining, orderedTypes3);

            // ThematicLessonsExplanation
            OrderedActivityTypes orderedTypes4 = new OrderedActivityTypes();
            // The lessons explanation group holds two types: StoryPage, then Presentation.
            orderedTypes4.Add(ActivityType.StoryPage);
            orderedTypes4.Add(ActivityType.Presentation);
            orderedActivityTypes.Add(ActivityTypeGroupType.ThematicLessonsExplanation, orderedTypes4);

            // ThematicFurthermore
            OrderedActivityTypes orderedTypes5 = new OrderedActivityTypes();
            orderedTypes5.Add(ActivityType.TimeForReading);
            orderedTypes5.Add(ActivityType.ContentResource);
            orderedActivityTypes.Add(ActivityTypeGroupType.ThematicFurthermore, orderedTypes5);

            return orderedActivityTypes;
        }
        /// <summary>
        /// Gets the Topic with the specified id
        /// </summary>
        /// <param name="topicId">The topic id</param>
        /// <returns></returns>
        public TopicItem GetTopic(SelvivikId topicId)
        {
            // Loads one topic by id together with InterfaceLanguages, then converts it with the
            // same helper GetTopics uses.
            TopicData topicData = Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode.DaThematicFactory.CreateFactory().LoadById(topicId, InterfaceLanguages);
            return GetTopicItemFromData(topicData);
        }

        /// <summary>
        /// Gets the Topics for a specified discipline and level
        /// </summary>
        /// <param name="disciplineId">The discipline id</param>
        /// <param name="level">The level</param>
        /// <returns></returns>
        public Collection<TopicItem> GetTopics(SelvivikId disciplineId, SelvivikId level)
        {
            // The data layer is queried by range, so the single level is wrapped in a LevelRange
            // first.
            LevelRange range = new LevelRange(level);
            // A new factory is created on every call, and this class caches no topics between
            // calls.
            Collection<TopicData> topics = DaThematicFactory.CreateFactory().GetTopicItems(range, disciplineId, InterfaceLanguages);

            //Create a new Collection
            Collection<TopicItem> topicItems = new Collection<TopicItem>();

            //Add all the loaded topicItems
            foreach (TopicData topicData in topics)
            {
                // Each TopicData is converted in the order the data layer returned it, so an empty
                // data collection gives an empty result.
                topicItems.Add(GetTopicItemFromData(topicData));
            }

            return topicItems;
        }

        /// <summary>
        /// Gets the activity type groups items
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="disciplineId">The discipline Id </param>
        /// <param name="level">The level</param>
        /// <param name="topicId">The topic id</param>
        /// <returns>ActivityTypeGroupItem collection</returns>
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId topicId)
        {
            LevelRange range = new LevelRange(level);
            // The data layer receives userId as well as the discipline, topic and level range.
            Collection<ActivityTypeGroupData> activityTypeGroups = DaThematicFactory.CreateFactory().GetActivityGroups(range, disciplineId, topicId, userId);

            // In thematic workshop the support group is not listed
            for (int iIndex = 0; iIndex < activityTypeGroups.Count; iIndex++)
            {
                ActivityTypeGroupData activityTypeGroup = activityTypeGroups[iIndex];
                if (activityTypeGroup.TypeOfActivityTypeGroup == ActivityTypeGroupType.ThematicSupport)
                {
                    activityTypeGroups.RemoveAt(iIndex);
                    break;
                }
            }

            // We transform data object to business object
            return GetActivityTypeGroupItemsFromData(activityTypeGroups);
        }

        /// <summary>
        /// Gets the activity instance ids
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="disciplineId">The discipline Id </param>
        /// <param name="level">The level</param>
        /// <param name="topicId">The topic id</param>
        /// <param name="activityTypeGroup">The activity type group</param>
        /// <param name="activityType">The activity type</param>
        /// <returns>Collection of activity instance items</returns>
         public Collection<ActivityInstanceItem> GetActivityInstanceIds(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            // The level is wrapped in a LevelRange, just as in GetTopics and
            // GetActivityTypeGroups.
            LevelRange range = new LevelRange(level);
            // The arguments go to the data layer in a different order from this method's
            // parameters (range, disciplineId, userId, topicId, group, type), and its result is
            // returned without conversion or filtering.
            return DaThematicFactory.CreateFactory().GetActivities(range, disciplineId, userId, topicId, activityTypeGroup, activityType);
        }
        #endregion
    }
}
