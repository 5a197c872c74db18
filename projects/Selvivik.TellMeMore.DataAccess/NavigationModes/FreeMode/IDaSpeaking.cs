using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Xml.Serialization;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    /// <summary>
    /// Data access for the speaking workshop, which is organised as communication media that
    /// contain topics.
    /// </summary>
    public interface IDaSpeaking : IDaDataReader<TopicData>, IDaTransaction {
        /// <summary>
        /// Returns a collection of <c>TopicData</c> "Speaking" items of the specified <c>DisciplineId</c>, level range.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The DisciplineId.</param>
        /// <param name="parentCategoryId">The parent category id.</param>
        Collection<TopicData> GetCommunicationMediumTopics(LevelRange range, SelvivikId disciplineId, SelvivikId parentCategoryId, Collection<string> requiredLanguages);

        /// <summary>
        /// Gets the primary category items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<CategoryData> GetCommunicationMediumItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Gets the activities.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="categoryId">The category id.</param>
        Collection<ActivityTypeGroupData> GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, SelvivikId userId);

        /// <summary>
        /// Returns the activities of a speaking category that match both the group and the activity
        /// type, read for the given user.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType);
    }
}
