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
    /// <summary>
    /// Data access for the vocabulary workshop, which is organised as primary categories, then
    /// lexical families.
    /// </summary>
    public interface IDaVocabulary : IDaDataReader<TopicData>, IDaTransaction {
        /// <summary>
        /// Gets the primary category items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<CategoryData> GetPrimaryCategoryItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Returns the lexical families found directly under the given parent category.
        /// </summary>
        Collection<CategoryData> GetLexicalFamilyItems(LevelRange range, SelvivikId disciplineId, SelvivikId parentCategoryId, Collection<string> requiredLanguages);

        /// <summary>
        /// Gets the activities groups.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="categoryId">The category id.</param>
        Collection<ActivityTypeGroupData> GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, SelvivikId userId);

        /// <summary>
        /// Returns the activities of a vocabulary category that match both the group and the
        /// activity type, read for the given user.
        /// </summary>
        Collection<ActivityInstanceItem> GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType);

        /// <summary>
        /// Gets the "Did you know" category items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<CategoryData> GetDidYouKnowItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);
    }
}
