using System;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using System.Xml.Serialization;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    /// <summary>
    /// Data access for the cultural workshop. Its reads are filtered by level range and discipline,
    /// and some are also filtered by user.
    /// </summary>
    public interface IDaCultural: IDaDataReader<TopicData>, IDaTransaction {
        /// <summary>
        /// Gets the primary category items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<CategoryData> GetPrimaryCategoryItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Gets the activities by category.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="parentTopicId">The parent topic id.</param>
        /// <param name="userId">The user id.</param>
        Collection<CategoryTypeGroupData> GetActivitiesGroupsByCategory(LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, SelvivikId userId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the activity instances of one category that match the given activity type, read
        /// for the given user.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityType activityType);

        /// <summary>
        /// Gets the cultural activities by type.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="activityType">Type of the activity.</param>
        /// <param name="activityTypeGroup">The activity type group.</param>
        Collection<ActivityInstanceItem> GetCulturalActivitiesByType(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityType activityType, ActivityTypeGroupType activityTypeGroup);

        /// <summary>
        /// Returns the "Did you know" categories that match the level range and discipline, with
        /// texts in the requested languages.
        /// </summary>
        Collection<CategoryData> GetDidYouKnowItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);
        /// <summary>
        /// Returns the activity groups that are linked to the given topic, read for the given user.
        /// </summary>
        Collection<ActivityTypeGroupData> GetActivitiesFromLinkedExercisesGroup(LevelRange range, SelvivikId disciplineId, SelvivikId topicId, SelvivikId userId);
    }
}
