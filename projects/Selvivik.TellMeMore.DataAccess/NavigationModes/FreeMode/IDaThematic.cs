/*
 * Declares thematic free-mode data access, reading TopicData and joining transactions through the
 * inherited interfaces. Its methods list topics for a level range and discipline, load one topic
 * by id, and fetch activity groups and activity instances for a topic and user.
 */
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using System.Xml.Serialization;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    public interface IDaThematic : IDaDataReader<TopicData>, IDaTransaction {
        /// <summary>
        /// Gets the topic items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<TopicData> GetTopicItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Loads one topic by id and, unlike GetTopicItems, takes no level range or discipline.
        /// </summary>
        TopicData LoadById(SelvivikId topicId, Collection<string> requiredLanguages);

        /// <summary>
        /// Named GetActivityGroups, not GetActivitiesGroups as in the sibling workshop interfaces.
        /// </summary>
        Collection<ActivityTypeGroupData> GetActivityGroups(LevelRange range, SelvivikId disciplineId, SelvivikId topicId, SelvivikId userId);

        /// <summary>
        /// Here userId comes before categoryId, the reverse of GetActivityGroups, so positional
        /// arguments need care.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType);
    }
}
