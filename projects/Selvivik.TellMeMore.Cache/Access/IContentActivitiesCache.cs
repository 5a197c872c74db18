using Selvivik.Types;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Indexing;
using System;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specify the contract for the content cache
    /// </summary>
    public interface IContentActivitiesCache
    {
        /// <summary>
        /// Add an activity to the cache system.
        /// </summary>
        /// <param name="activityId">Identifier of the activity page in the cache.</param>
        /// <param name="activity">the activity page specified</param>
        /// <returns>true if the activity could be cached , false otherwise</returns>
        bool AddActivity(SelvivikId activityId, AIBase activity);




        /// <summary>
        /// Retrieve the activity descriptor stored in the cache.
        /// </summary>
        /// <param name="activityId">Identifier of the activity page in the cache.</param>
        /// <returns> The activity descriptor stored in the cache or null if not available</returns>
        AIBase GetActivity(SelvivikId activityId);




        /// <summary>
        /// Add the trainer cultural themes for the specified language in the cache
        /// </summary>
        /// <param name="languageId">Identifier of the language in the cache.</param>
        /// <param name="culturalThemes">the trainer cultural themes to add.</param>
        /// <returns>True if the cultural themes could be added to the cache, false otherwise</returns>
        bool AddCulturalThemes(String languageId, CulturalThemes culturalThemes);




        /// <summary>
        /// Retrieve the trainer cultural themes for the specified language from the cache
        /// </summary>
        /// <param name="languageId">Identifier of the language in the cache.</param>
        /// <returns>The trainer cultural themes stored in the cache or null if not available</returns>
        CulturalThemes GetCulturalThemes(String languageId);
    }
}
