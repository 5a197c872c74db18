/*
 * Declares writing free-mode data access over TopicData with transaction support: a topic list for
 * a level range and discipline, activity groups for a category and user, and activity instances
 * filtered by group and activity type.
 */
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using System.Xml.Serialization;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    public interface IDaWriting : IDaDataReader<TopicData>, IDaTransaction {
        Collection<TopicData> GetTopicItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        Collection<ActivityTypeGroupData> GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, SelvivikId userId);

        /// <summary>
        /// Here userId precedes categoryId, unlike GetActivitiesGroups.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType);
    }
}
