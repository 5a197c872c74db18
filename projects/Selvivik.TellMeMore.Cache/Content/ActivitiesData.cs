/*
 * Typed access to the shared ContentDataDictionary for two kinds of editorial content: activities
 * keyed by activity id and cultural theme sets keyed by language id. Each call tags the store with
 * a ContentCacheType. Each get casts the stored object back to its type and returns null on a
 * miss. Failures other than CacheException are wrapped with the id in the message.
 */
using System;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Indexing;

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Public methods to exploit the cache of Activities data
    /// </summary>
    public static class ActivitiesData
    {
        /// <summary>
        /// Adds an activity to the cache
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="activity"></param>
        /// <returns></returns>
        public static bool AddActivity(string activityId, AIBase activity)
        {
            bool added = false;
            try
            {
                // Returns the dictionary's result unchanged; what false means is decided inside
                // ContentDataDictionary.
                added = ContentDataDictionary.Instance.AddElement(ContentCacheType.Activity, activityId, activity);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the activity " + activityId + " to the cache.", ex);
            }
            return added;
        }

        /// <summary>
        /// Returns a Activity
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public static AIBase GetActivity(string activityId)
        {
            try
            {
                object activity = ContentDataDictionary.Instance.GetElement(ContentCacheType.Activity, activityId);
                if (activity != null)
                {
                    // A stored object of another type throws InvalidCastException here, which the
                    // handler below turns into a CacheException naming the activity id.
                    return (AIBase)activity;
                }
                return null;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the activity " + activityId + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a cultural theme legacy
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="culturalThemes"></param>
        /// <returns></returns>
        public static bool AddCulturalThemes(string languageId, CulturalThemes culturalThemes)
        {
            bool added = false;
            try
            {
                // Keyed by language id under the CulturalThemes type, so one set is held for each
                // language.
                added = ContentDataDictionary.Instance.AddElement(ContentCacheType.CulturalThemes, languageId, culturalThemes);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the CulturalThemes of " + languageId + " to the cache.", ex);
            }
            return added;
        }

        /// <summary>
        /// Returns a cultural theme legacy
        /// </summary>
        /// <param name="languageId"></param>
        /// <returns></returns>
        public static CulturalThemes GetCulturalThemes(string languageId)
        {
            try
            {
                object culturalThemes = ContentDataDictionary.Instance.GetElement(ContentCacheType.CulturalThemes, languageId);
                if (culturalThemes != null)
                {
                    // Same cast and error handling as GetActivity, with the language id named in
                    // the message.
                    return (CulturalThemes)culturalThemes;
                }
                return null;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the CulturalThemes " + languageId + " from the cache.", ex);
            }
        }
    }
}
