/*
 * Forwards reads and writes of content activities, keyed by SelvivikId, and of cultural themes,
 * keyed by language id, to the provider picked from the "activitiesCache" settings. Each method
 * resolves CurrentProvider inside its try block and returns the provider's result untouched. Any
 * failure that is not a CacheException becomes a CacheException whose message names the method and
 * the id involved.
 */
using System;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Manager.Content
{
    public sealed class Activities
    {
        /// <summary>
        /// Holds the last resolved provider. It is returned unchanged when the settings section is
        /// absent, and it is null if settings were never found.
        /// </summary>
        static IContentActivitiesCache _provider;

        /// <summary>
        /// Looked up again on every call: Local selects the "local" provider and every other
        /// location selects "distant". The provider must implement IContentActivitiesCache, or the
        /// cast fails inside the caller's try and the error is wrapped.
        /// </summary>
        internal static IContentActivitiesCache CurrentProvider
        {
            get
            {
                CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("activitiesCache");
                if (settings != null)
                {
                    if (settings.CacheLocation == CacheLocation.Local)
                    {
                        _provider = (IContentActivitiesCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    }
                    else
                    {
                        _provider = (IContentActivitiesCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                    }
                }
                return _provider;
            }
        }

        public static AIBase GetActivity(SelvivikId activityId)
        {
            // The default null is returned only if the provider itself returns null; every failure
            // path throws instead.
            AIBase result = null;
            try
            {
                result = CurrentProvider.GetActivity(activityId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The id is added to the message through ToString, so the wrapped error tells
                // which activity failed.
                throw new CacheException("Unexpected Error in the GetActivity method for activity " + activityId.ToString() + ".", e);
            }

            return result;
        }

        public static bool AddActivity(SelvivikId activityId, AIBase activity)
        {
            bool result = false;
            try
            {
                result = CurrentProvider.AddActivity(activityId, activity);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddActivity method for activity " + activityId.ToString() + ".", e);
            }

            return result;
        }

        public static bool AddCulturalThemes(string languageId, CulturalThemes culturalThemes)
        {
            bool result = false;
            try
            {
                // Cultural themes are keyed by language id, not by activity id, even though they
                // share the activities cache settings.
                result = CurrentProvider.AddCulturalThemes(languageId, culturalThemes);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // A null languageId concatenates as an empty string, so building this message does
                // not throw on its own.
                throw new CacheException("Unexpected Error in the AddCulturalThemes method for language " + languageId + ".", e);
            }

            return result;
        }

        public static CulturalThemes GetCulturalThemes(string languageId)
        {
            CulturalThemes result = null;
            try
            {
                result = CurrentProvider.GetCulturalThemes(languageId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the GetCulturalThemes method for language " + languageId + ".", e);
            }

            return result;
        }

        /// <summary>
        /// The private constructor stops instantiation; the class has only static members.
        /// </summary>
        private Activities()
        {
        }
    }
}
