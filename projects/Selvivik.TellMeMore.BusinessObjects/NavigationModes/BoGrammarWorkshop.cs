/*
 * Provides the grammar workshop's free-mode configuration and its content queries. The four
 * configuration properties read values already held in
 * FreeModeConfiguration.GrammarWorkshopConfiguration. The Build overrides construct the same kinds
 * of tables from literals: two groups, grammatical rule first and related exercises second, each
 * with a string key, a presentation style and its activity types. Each query method turns the
 * single level it receives into a LevelRange, asks a new DaGrammarFactory for data and passes the
 * interface languages where the call takes them. All but the last convert the result with
 * base-class helpers. The parameters narrow step by step, from discipline to category,
 * subcategory, activity type group and activity type.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    public class BoGrammarWorkshop : BoWorkshopBase
    {
        /// <summary>
        /// Getters like this one read the shared grammar workshop configuration and never call the
        /// Build methods below, so editing the literal tables here does not change what these
        /// properties return.
        /// </summary>
        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
        {
            get { return FreeModeConfiguration.GrammarWorkshopConfiguration.ActivityTypeGroupNames; }
        }

        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
        {
            get { return FreeModeConfiguration.GrammarWorkshopConfiguration.ActivityTypeGroupPresentationStyles; }
        }

        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get { return FreeModeConfiguration.GrammarWorkshopConfiguration.OrderedActivityTypeGroups; }
        }

        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
            get { return FreeModeConfiguration.GrammarWorkshopConfiguration.OrderedActivityTypes; }
        }

        public BoGrammarWorkshop () : base ()
        {
        }

        public BoGrammarWorkshop (SelvivikId disciplineId, string interfaceLanguage) : base (disciplineId, interfaceLanguage)
        {
        }

        /// <summary>
        /// Each group maps to a string key; the trailing comments give the English text the key
        /// stands for.
        /// </summary>
        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames ()
        {
            SerializableDictionary<ActivityTypeGroupType, string> groupNames = new SerializableDictionary<ActivityTypeGroupType, string> ();
            groupNames.Add (ActivityTypeGroupType.GrammaticalRule, "STR_GRAMMATICAL_RULE"); // Grammatical rule
            groupNames.Add (ActivityTypeGroupType.RelatedExercice, "STR_WORKSHOPS_LINKED_EXERCICES"); // Linked exercices

            return groupNames;
        }

        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles ()
        {
            SerializableDictionary<ActivityTypeGroupType, string> groupStyles = new SerializableDictionary<ActivityTypeGroupType, string> ();
            groupStyles.Add (ActivityTypeGroupType.GrammaticalRule, "Grammar_Library");
            groupStyles.Add (ActivityTypeGroupType.RelatedExercice, "Grammar_LinkedExercises");

            return groupStyles;
        }

        /// <summary>
        /// These are the same two groups as in the name and style tables, so each group listed here
        /// has a name and a style entry.
        /// </summary>
        protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups ()
        {
            Collection<ActivityTypeGroupType> orderedGroups = new Collection<ActivityTypeGroupType> ();
            orderedGroups.Add (ActivityTypeGroupType.GrammaticalRule);
            orderedGroups.Add (ActivityTypeGroupType.RelatedExercice);

            return orderedGroups;
        }

        /// <summary>
        /// The grammatical rule group holds only the GrammaticalRule type. The related exercise
        /// group holds seven types in the order added, from FillingGaps to HoleInTheSentenceWord.
        /// </summary>
        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes ()
        {
            SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> orderedActivityTypes = new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> ();

            OrderedActivityTypes list = null;
            list = new OrderedActivityTypes ();
            list.Add (ActivityType.GrammaticalRule);
            orderedActivityTypes.Add (ActivityTypeGroupType.GrammaticalRule, list);
            // A new list is created before the second group. Adding to the first instance instead
            // would put all eight types under both keys, which would share one list.
            list = new OrderedActivityTypes ();
            list.Add (ActivityType.FillingGaps);
            list.Add (ActivityType.SpeakingGaps);
            list.Add (ActivityType.SorterWriting);
            list.Add (ActivityType.MultipleChoiceQuestion);
            list.Add (ActivityType.MemoryGame);
            list.Add (ActivityType.WordsInAPicture);
            list.Add (ActivityType.HoleInTheSentenceWord);
            orderedActivityTypes.Add (ActivityTypeGroupType.RelatedExercice, list);

            return orderedActivityTypes;
        }

        public Collection<CategoryItem> GetCategories (SelvivikId disciplineId, SelvivikId level)
        {
            // The single level is wrapped in a LevelRange because the data layer queries take a
            // range.
            LevelRange levelRange = new LevelRange (level);
            Collection<CategoryData> categoryData = DaGrammarFactory.CreateFactory ().GetPrimaryCategoryItems (levelRange, disciplineId, InterfaceLanguages);

            return GetCategoryItemsFromData (categoryData);
        }

        public Collection<CategoryItem> GetSubcategories (SelvivikId disciplineId, SelvivikId level, SelvivikId categoryId)
        {
            LevelRange levelRange = new LevelRange (level);
            // GetRules below uses this same data call. Only the meaning of the id differs: here it
            // is a category and the children are subcategories, there it is a subcategory and the
            // children are rules.
            Collection<CategoryData> categoryData = DaGrammarFactory.CreateFactory ().GetSubcategoriesOrRulesItems (levelRange, disciplineId, categoryId, InterfaceLanguages);

            return GetCategoryItemsFromData (categoryData);
        }

        public Collection<CategoryItem> GetRules (SelvivikId disciplineId, SelvivikId level, SelvivikId subcategoryId)
        {
            LevelRange levelRange = new LevelRange (level);
            Collection<CategoryData> categoryData = DaGrammarFactory.CreateFactory ().GetSubcategoriesOrRulesItems (levelRange, disciplineId, subcategoryId, InterfaceLanguages);

            return GetCategoryItemsFromData (categoryData);
        }

        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups (SelvivikId userId, SelvivikId disciplineId, SelvivikId level,
                                                                        SelvivikId subcategoryId)
        {
            LevelRange levelRange = new LevelRange (level);
            // Unlike the category queries, this call takes the user id instead of the interface
            // languages.
            Collection<ActivityTypeGroupData> activityTypeGroupData = DaGrammarFactory.CreateFactory ().GetActivitiesGroups (levelRange, disciplineId, subcategoryId, userId);

            return GetActivityTypeGroupItemsFromData (activityTypeGroupData);
        }

        public Collection<ActivityInstanceItem> GetActivityInstanceIds (SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId subcategoryId,
                                                                        ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            LevelRange levelRange = new LevelRange (level);
            // The data layer already returns ActivityInstanceItem objects, so unlike the other
            // queries no conversion helper is applied.
            Collection<ActivityInstanceItem> activityInstanceItems = DaGrammarFactory.CreateFactory ().GetActivities (levelRange, disciplineId, userId, subcategoryId,
                activityTypeGroup, activityType);

            return activityInstanceItems;
        }
    }
}
