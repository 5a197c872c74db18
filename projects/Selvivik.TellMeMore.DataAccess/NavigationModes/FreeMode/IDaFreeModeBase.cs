using System.Collections.ObjectModel;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.Core;

using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Xml.Serialization;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    /// <summary>
    /// Internal contract shared by the workshop readers. Each read takes a WorkshopType, so that
    /// one implementation can serve every workshop.
    /// </summary>
    internal interface IDaFreeModeBase : IDaDataReader<TopicData>, IDaTransaction {

        #region Other Methods //(1)

        /// <summary>
        /// Imports the free mode.
        /// </summary>
        /// <param name="freeMode">The free mode.</param>
        bool ImportFreeMode (BusinessData.FreeMode.Exploitation.FreeMode freeMode);

        /// <summary>
        /// Gets the available workshop items types.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<WorkshopType> GetAvailableWorkshopItemsTypes (LevelRange range, SelvivikId disciplineId);

        /// <summary>
        /// Gets the available workshop items types.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<WorkshopType> GetAvailableWorkshopItemsTypes (SelvivikId disciplineId);

        /// <summary>
        /// Checks whether content is available for the specified level range and discipline.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        bool CheckContentAvaibility (LevelRange range, SelvivikId disciplineId);
        /// <summary>
        /// Returns the top-level topics of one workshop for the level range and discipline.
        /// </summary>
        Collection<TopicData> GetBaseTopicItems(WorkshopType workshopType, LevelRange range, SelvivikId discplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Loads a single topic by its id, within the given workshop type.
        /// </summary>
        TopicData GetTopicItem(SelvivikId topicId, WorkshopType type, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the direct child topics of the given parent topic.
        /// </summary>
        Collection<TopicData> GetChildrenTopicItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the top-level categories of one workshop.
        /// </summary>
        Collection<CategoryData> GetBaseCategoryItems(WorkshopType workshopType, LevelRange range, SelvivikId discplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the top-level "Did you know" type categories of one workshop.
        /// </summary>
        Collection<CategoryData> GetBaseDidYouKnowTypesItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the direct subcategories of the given parent category.
        /// </summary>
        Collection<CategoryData> GetChildrenCategoryItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentCategoryId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the activity groups under the given parent topic, read for the given user.
        /// </summary>
        Collection<ActivityTypeGroupData> GetActivitiesGroups(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, SelvivikId userId);

        /// <summary>
        /// Returns the activities of one category that match both the activity type group and the
        /// activity type.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup,ActivityType activityType);

        /// <summary>
        /// Takes the same filters as GetActivities, but follows a separate exclusive selection
        /// rule.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivitiesExclusive(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType);

        /// <summary>
        /// Returns the activities of one category across all activity type groups, filtered only by
        /// activity type.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivitiesForAllGroups(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityType activityType);

        /// <summary>
        /// Gets the activities by category.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="parentTopicId">The parent topic id.</param>
        /// <param name="userId">The user id.</param>
        Collection<CategoryTypeGroupData> GetActivitiesGroupsByCategory(WorkshopType workshopType, TypeOfIndexedItemGroup workshopGroupItemTypeID, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, SelvivikId userId, Collection<string> requiredLanguages);

        #region Export Methods
        /// <summary>
        /// Get information of an activity for tmm.connect exportation purpose
        /// </summary>
        /// <returns>A collection of activity information</returns>
        Collection<ActivityInformation> GetActivitiesByTopicForExportation(SelvivikId topicId, SelvivikId levelId);
        #endregion
        #endregion // (1) Other Methods

        #region Glossary //(1)
        /// <summary>
        /// Gets the words.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="range">The level range.</param>
        Collection<SelvivikId> GetWords(SelvivikId topicId, SelvivikId familyId, string letter, LevelRange range);

        /// <summary>
        /// Returns, letter by letter, whether glossary words exist for the topic, family and level
        /// range. The result drives the alphabet filter.
        /// </summary>
        Collection<BusinessData.Content.Glossary.LetterAvailability> GetAlphabetAvailabilitiesForFilter(SelvivikId topicId, SelvivikId familyId, LevelRange range);

        /// <summary>
        /// Gets the families.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="range">The level range.</param>
        Collection<SelvivikId> GetFamilies(SelvivikId topicId, LevelRange range);

        /// <summary>
        /// Gets the words count.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="range">The level range.</param>
        int GetWordsCount(SelvivikId topicId, SelvivikId familyId, LevelRange range);

        /// <summary>
        /// Overload without a letter filter: it returns every matching word id.
        /// </summary>
        Collection<SelvivikId> GetWords(SelvivikId topicId, SelvivikId familyId, LevelRange range); 
        #endregion // (1) Glossary
    }
}
