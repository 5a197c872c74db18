using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using System;
using System.Collections.Generic;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Cultural workshop: lists categories and their activity groups and exercises, and puts
    /// activities within each category group into a preferred type order.
    /// </summary>
    public class BoCulturalWorkshop : BoWorkshopBase
    {
        /// <summary>
        /// Preferred type order inside a category group; filled once on first use by
        /// GetCategoryTypeGroupItemsFromData.
        /// </summary>
        private OrderedActivityTypes _OrderedActivityTypesInCategory;

        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
        {
            get
            {
                return FreeModeConfiguration.CulturalWorkshopConfiguration.ActivityTypeGroupNames;
            }
        }

        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
        {
            get
            {
                return FreeModeConfiguration.CulturalWorkshopConfiguration.ActivityTypeGroupPresentationStyles;
            }
        }
        
        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get
            {
                return FreeModeConfiguration.CulturalWorkshopConfiguration.OrderedActivityTypeGroups;
            }
        }

        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
            get
            {
                return FreeModeConfiguration.CulturalWorkshopConfiguration.OrderedActivityTypes;
            }
        }

        public BoCulturalWorkshop()
            : base()
        {
        }

        public BoCulturalWorkshop(SelvivikId disciplineId, string interfaceLanguage)
            : base(disciplineId, interfaceLanguage)
        {
        }

        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
        {
            SerializableDictionary<ActivityTypeGroupType, string> returnValue = new SerializableDictionary<ActivityTypeGroupType, string>();

            // Values are string resource keys, not display text.
            returnValue.Add(ActivityTypeGroupType.Category, "STR_CULTURE_WORKSHOP_PATCHWORK_SECTION_TITLE");
            returnValue.Add(ActivityTypeGroupType.Activity, "STR_CULTURE_WORKSHOP_LANGUAGE_AND_CULTURE_SECTION_TITLE");
  
            return returnValue;
        }

        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
        {
            SerializableDictionary<ActivityTypeGroupType, string> returnValue = new SerializableDictionary<ActivityTypeGroupType, string>();

            returnValue.Add(ActivityTypeGroupType.Category, "Cultural_LinkedExercises");
            returnValue.Add(ActivityTypeGroupType.Activity, "Cultural_Library");

            return returnValue;
        }

        /// <summary>
        /// Only the Category group is listed, although names, styles and type orders also hold an
        /// Activity entry.
        /// </summary>
        protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
        {
            Collection<ActivityTypeGroupType> returnValue = new Collection<ActivityTypeGroupType>();
            returnValue.Add(ActivityTypeGroupType.Category);
            return returnValue;
        }

        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
        {
            SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> returnValue = new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes>();

            //For every type of activity The order in which these
            //activitites are presented
            OrderedActivityTypes activityTypes = null;

            //CATEGORY ACTIVITY TYPES
            activityTypes = new OrderedActivityTypes();
            activityTypes.Add(ActivityType.LinkedExercises);
            returnValue.Add(ActivityTypeGroupType.Category, activityTypes);

            //ACTIVITY ACTIVITY TYPES
            activityTypes = new OrderedActivityTypes();
            activityTypes.Add(ActivityType.LinkedExercisesWordLibrary);
            returnValue.Add(ActivityTypeGroupType.Activity, activityTypes);

            return returnValue;
        }

        /// <summary>
        /// Places the ActivityTypeItems within each CategoryGroup according
        /// to the specified order 
        /// </summary>
        protected void BuildOrderedActivityTypesForCategoryTypeGroup()
        {
            // Adds to the existing list without clearing it, so a second call appends the four
            // types again; callers only run it while the list is still null.
            if (_OrderedActivityTypesInCategory == null)
            {
                _OrderedActivityTypesInCategory = new OrderedActivityTypes();
            }
            _OrderedActivityTypesInCategory.Add(ActivityType.CultureMultipleChoiceQuestion);
            _OrderedActivityTypesInCategory.Add( ActivityType.LinkedExercisesMultipleChoiceQuestion );
            _OrderedActivityTypesInCategory.Add(ActivityType.CultureMultipleChoiceQuestionWithText);
            _OrderedActivityTypesInCategory.Add(ActivityType.CultureMultipleChoiceQuestionWithoutUMF);
        }
        /// <summary>
        /// Convert CategoryGroup DataObjects into Navigation_G2 BusinessObjects for 
        /// Cultural Workshop Activities
        /// </summary>
        /// <param name="categoryTypeGroupDataList">Workshop collection of CategoryTypeGroupData objects</param>
        /// <returns>Collection of CategoryTypeGroupItem objects</returns>
        protected Collection<CategoryTypeGroupItem> GetCategoryTypeGroupItemsFromData(Collection<CategoryTypeGroupData> categoryTypeGroupDataList)
        {
            // Must run before GetReorderedActivityTypeItemsInCategory, which reads the list's
            // Count and would fail if the list were still null.
            if (_OrderedActivityTypesInCategory == null)
            {
                BuildOrderedActivityTypesForCategoryTypeGroup();
            }

            Collection<CategoryTypeGroupItem> returnValue = new Collection<CategoryTypeGroupItem>();
            // Keyed by category text, so groups come out sorted by text and any later group whose
            // text repeats an earlier one is dropped.
            SortedList<string, CategoryTypeGroupItem> orderedGroupItems = new SortedList<string, CategoryTypeGroupItem>();
            foreach (CategoryTypeGroupData businessData in categoryTypeGroupDataList)
            {
                CategoryTypeGroupItem item = GetCategoryTypeGroupFromData(businessData);
                //re-order activities
                item.ActivityTypeItems = GetReorderedActivityTypeItemsInCategory(item.ActivityTypeItems);

                // Keeps the first group met for each text; duplicates are skipped silently rather
                // than raising from SortedList.Add.
                if (!orderedGroupItems.ContainsKey(item.Text))
                {
                    orderedGroupItems.Add(item.Text, item);
                }
            }
            foreach (string previousCategoryName in orderedGroupItems.Keys)
            {
                returnValue.Add( orderedGroupItems[previousCategoryName] );
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the inputted activityTypeItems, rearranged according to the
        /// specified preferred order
        /// </summary>
        /// <param name="originalItems"></param>
        /// <returns></returns>
        protected Collection<ActivityTypeItem> GetReorderedActivityTypeItemsInCategory(Collection<ActivityTypeItem> originalItems)
        {
            // With no preferred order the input collection itself is returned, not a copy.
            if (_OrderedActivityTypesInCategory.Count == 0)
            {
                return originalItems;
            }

            // Works on a copy so the caller's collection is left untouched while matched items are
            // removed.
            Collection<ActivityTypeItem> remainingItems = new Collection<ActivityTypeItem>();
            foreach (ActivityTypeItem item in originalItems)
            {
                remainingItems.Add(item);
            }
            Collection<ActivityTypeItem> returnValue = new Collection<ActivityTypeItem>();
            foreach (ActivityType type in _OrderedActivityTypesInCategory)
            {
                // Takes only the first item of each preferred type; further items of that type
                // fall to the tail. Example: types [C, A, C, B] with preferred order [B, C] give
                // [B, C, A, C].
                for (int i = 0; i < remainingItems.Count; ++i)
                {
                    ActivityTypeItem item = remainingItems[i];
                    if (item.TypeOfActivity == type)
                    {
                        returnValue.Add(item);
                        remainingItems.RemoveAt(i);
                        break;
                    }
                }
            }

            // Items of types not in the preferred order, or repeats, follow in their original
            // relative order.
            while (remainingItems.Count > 0)
            {
                returnValue.Add(remainingItems[0]);
                remainingItems.RemoveAt(0);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets a set of Category Items in a Discipline.
        /// </summary>
        /// <param name="disciplineId">Discipline Id</param>
        /// <param name="level">Selected Level</param>
        /// <returns>array of CategoryItems</returns>
        public Collection<CategoryItem> GetCategoryItems (SelvivikId disciplineId, SelvivikId level)
        {
            //setup level range from selected level
            LevelRange levelRange = new LevelRange(level);

            Collection<CategoryData> categorysData;
            // Categories come back in the order the data layer gives; no sorting is done here,
            // unlike the category type groups.
            categorysData = DaCulturalFactory.CreateFactory().GetPrimaryCategoryItems( levelRange, disciplineId, this.InterfaceLanguages);

            Collection<CategoryItem> returnValue = new Collection<CategoryItem>();
            foreach (CategoryData CategoryData in categorysData)
            {
                returnValue.Add(this.GetCategoryItemFromData(CategoryData));
            }
            return returnValue;
        }

        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId categoryId)
        {
            LevelRange levelRange = new LevelRange(level);

            Collection<ActivityTypeGroupData> groupsData;
            // Unlike the other lookups, no interface languages are passed for this call.
            groupsData = DaCulturalFactory.CreateFactory().GetActivitiesFromLinkedExercisesGroup(levelRange, disciplineId, categoryId, userId);

            return GetActivityTypeGroupItemsFromData(groupsData);
        }

        /// <summary>
        /// Gets a set of CategoryTypeGroup Items
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="disciplineId">Discipline Id</param>
        /// <param name="level">Level</param>
        /// <param name="categoryId">Category Id</param>
        /// <returns>array of CategoryTypeGroupItems items</returns>
        public Collection<CategoryTypeGroupItem> GetCategoryTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId categoryId)
        {
            //setup level range from selected level
            LevelRange levelRange = new LevelRange(level);

            Collection<CategoryTypeGroupData> groupsData;
            groupsData = DaCulturalFactory.CreateFactory().GetActivitiesGroupsByCategory(levelRange, disciplineId, categoryId, userId, this.InterfaceLanguages);

            return GetCategoryTypeGroupItemsFromData(groupsData);
        }

        /// <summary>
        /// Gets a list of Activities Instance Ids that user didn't take  for a Discipline, Level, Category and Activity Type.
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="disciplineId">Discipline Id</param>
        /// <param name="level">Level</param>
        /// <param name="categoryTypeGroupId">Category ID</param>
        /// <param name="activityType">Activity Type</param>
        /// <returns>set of actualy Activity Ids</returns>
        public Collection<ActivityInstanceItem> GetActivityInstanceIdsForCategoryGroup(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId categoryTypeGroupId, ActivityType activityType)
        {
            LevelRange levelRange = new LevelRange(level);
            // Same data call as GetActivityInstanceIdsForActivityGroup; both pass their id
            // straight through as the group or category argument.
            return DaCulturalFactory.CreateFactory().GetActivities(levelRange, disciplineId, userId, categoryTypeGroupId, activityType );
        }

        /// <summary>
        /// Gets a list of Activities Instance Ids that user didn't take  for a Discipline, Level, Category and Activity Type.
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="disciplineId">Discipline Id</param>
        /// <param name="level">Level</param>
        /// <param name="categoryId">Category ID</param>
        /// <param name="activityType">Activity Type</param>
        /// <returns>set of actualy Activity instance Ids</returns>
        public Collection<ActivityInstanceItem> GetActivityInstanceIdsForActivityGroup(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId categoryId, ActivityType activityType)
        {
            LevelRange levelRange = new LevelRange(level);
            return DaCulturalFactory.CreateFactory().GetActivities(levelRange, disciplineId, userId, categoryId, activityType);
        }

        /// <summary>
        /// Gets the categoryId for 'Did You Know?' Items.
        /// </summary>
        /// <param name="disciplineId">Discipline Id</param>
        /// <param name="level">Level</param>
        /// <returns>CategoryId</returns>
        public SelvivikId GetDidYouKnowCategoryId(SelvivikId disciplineId, SelvivikId level)
        {
            LevelRange levelRange = new LevelRange(level);

            Collection<CategoryData> categorys;
            categorys = DaCulturalFactory.CreateFactory().GetDidYouKnowItems(levelRange, disciplineId, this.InterfaceLanguages);
            // SelvivikId.Empty means no 'Did You Know?' category for this discipline and level;
            // when several exist only the first returned is used.
            if (categorys.Count == 0)
                return SelvivikId.Empty;
            return categorys[0].Id;
        }
    }
}
