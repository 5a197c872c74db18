/*
 * Public static entry points to the activity parameters cache. Each call forwards to the shared
 * ActivityParametersContent instance and wraps unexpected exceptions in CacheException, letting a
 * CacheException through as it is. RequiresCleanUp tells a caller whether enough minutes have
 * passed since the last sweep, and CleanByExpiration performs the sweep. Dump reports the count,
 * settings, last sweep and size for diagnostics.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Cache.ActivityParameters
{
    /// <summary>
    /// Public methods to exploit the cache of Activity Parameters
    /// </summary>
    public static class ActivityParametersData
    {
        public static bool AddActivityParameters(string workingSessionId, Types.ActivityParameters parameters)
        {
            bool added = false;
            try
            {
                // Also true when the session was already cached; in that case the earlier
                // parameters stay in place.
                added = ActivityParametersContent.Instance.AddElement(workingSessionId, parameters);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the activity parameters.", ex);
            }

            return added;
        }

        public static Types.ActivityParameters GetActivityParameters(string workingSessionId)
        {
            Types.ActivityParameters actParams = null;
            try
            {
                // Null on a miss; a hit also refreshes the entry's last access time.
                actParams = ActivityParametersContent.Instance.GetElement(workingSessionId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while getting the activity parameters.", ex);
            }
            return actParams;
        }

        public static void KeepActivityParametersAlive(string workingSessionId)
        {
            try
            {
                // Has no effect for a session id that is not cached.
                ActivityParametersContent.Instance.KeepAlive(workingSessionId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while keeping ActivityParameters alive.", ex);
            }
        }

        public static bool RequiresCleanUp(int interval)
        {
            bool requiresCleanUp = false;
            try
            {
                if (!ActivityParametersContent.Instance.ProcessingCleanUp())
                {
                    // Example: with LastCleanUp at 09:00 and interval 20, this yields true only
                    // after 09:20. While a sweep is flagged as running, the result is false
                    // whatever the time.
                    if (DateTime.Compare(PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc, ActivityParametersContent.Instance.LastCleanUp().AddMinutes(interval)) > 0)
                    {
                        requiresCleanUp = true;
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while asking if the Clean up is necessary.", ex);
            }
            return requiresCleanUp;
        }

        public static void CleanByExpiration(int interval)
        {
            try
            {
                // Here interval is the idle age in minutes, compared with each entry's LastAccess,
                // beyond which that entry is removed.
                ActivityParametersContent.Instance.CleanByExpiration(interval);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in CleanByExpiration for . " + ex.Message, ex);
            }
        }

        public static void ResetActivityParametersCache()
        {
            try
            {
                ActivityParametersContent.Instance.ResetActivityParametersCache();
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in ResetActivityParametersCache for . " + ex.Message, ex);
            }
        }

        public static Collection<CacheDump> Dump()
        {
            try
            {
                Collection<CacheDump> cacheDumps = new Collection<CacheDump>();
                int numberOfItems = ActivityParametersContent.Instance.GetNumberOfItems();
                // An empty cache yields an empty collection, and neither its settings nor its size
                // are read.
                if (numberOfItems > 0)
                {
                    CacheDump cacheDump = new CacheDump();
                    cacheDump.NumberOfItems = numberOfItems;
                    cacheDump.Name = "ActivityParameters";
                    // Reads the activityParametersCache configuration section. When that section
                    // is absent, GetSection returns null and the ToDictionary call fails,
                    // surfacing as a CacheException.
                    cacheDump.Settings = CacheSettingsSection.GetCacheSettings("activityParametersCache").ToDictionary();
                    cacheDump.LastCleanUp = ActivityParametersContent.Instance.LastCleanUp();
                    cacheDump.MemorySize = ActivityParametersContent.Instance.GetMemorySize();
                    cacheDumps.Add(cacheDump);
                }
                return cacheDumps;
            }
            catch (CacheException ex)
            {
                // Unlike the other methods, this one wraps a CacheException again, so callers see
                // the dump message with the original error as its inner exception.
                throw new CacheException("Error while dumping the Activity Parameters cache.", ex);
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while dumping the Activity Parameters cache.", ex);
            }
        }
    }
}
