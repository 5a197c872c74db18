/*
 * Holds the activity parameters of each working session in one shared dictionary, reached through
 * Instance, and locks that dictionary for every change. Add, get and keep-alive calls create or
 * refresh entries keyed by working session id. CleanByExpiration drops entries whose last access
 * is older than the given number of minutes. It uses the dictionary's ProcessingCleanUp flag and
 * LastCleanUp time, which ActivityParametersData also reads to decide when a sweep is due.
 * Unexpected exceptions are wrapped in a CacheException carrying the original message, while a
 * CacheException passes through unchanged.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Selvivik.Log;

namespace Selvivik.TellMeMore.Cache.ActivityParameters
{
    /// <summary>
    /// Cache of the Activity Parameters, by working session.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used as a Singleton")]
    internal class ActivityParametersContent
    {
        #region Singleton implementation

        /// <summary>
        /// The constructor is private, so this property is how the rest of the assembly reaches the
        /// shared cache.
        /// </summary>
        internal static ActivityParametersContent Instance
        {
            get { return Singleton<ActivityParametersContent>.Instance; }
        }
        #endregion

        /// <summary>
        /// This dictionary is also the lock object for every method here. Replacing it would stop
        /// the methods from excluding each other during calls already in progress.
        /// </summary>
        private ActivityParametersDictionary _cache;

        private ActivityParametersContent()
        {
            _cache = new ActivityParametersDictionary();
        }

        /// <summary>
        /// Method to add elements to the cache of ActivityParameters
        /// </summary>
        /// <param name="workingSessionId"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        internal bool AddElement(string workingSessionId, Selvivik.TellMeMore.Types.ActivityParameters parameters)
        {
            bool added = false;
            try
            {
                //Lock the cache until we are done
                lock (_cache)
                {
                    // An existing entry for the session is left untouched, including its
                    // LastAccess. Adding the same id twice keeps the first parameters and still
                    // reports true.
                    if (!_cache.ContainsKey(workingSessionId))
                    {
                        _cache.Add(workingSessionId, new ActivityParameters(parameters));
                    }
                    //if we are here, the element has been added to cache correctly
                    added = true;
                }
            }
            catch (CacheException)
            {
                // Rethrowing keeps a CacheException from deeper calls unwrapped; only other
                // exceptions get this method's prefix.
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the AddElement method for Activity Parameters. " + ex.Message, ex);
            }
            // Only ever true at this point, because every failure leaves by an exception.
            return added;
        }

        /// <summary>
        /// Method to return a demand element from the cache
        /// </summary>
        /// <param name="workingSessionId"></param>
        /// <returns></returns>
        internal Types.ActivityParameters GetElement(string workingSessionId)
        {
            // Stays null when the session id is not cached, so a miss returns null rather than
            // throwing.
            Types.ActivityParameters activityParameters = null;
            if (_cache != null)
            {
                try
                {
                    //Lock the cache until we are done
                    lock (_cache)
                    {
                        // Get data from the Cache
                        ActivityParameters param;
                        // A null session id makes the dictionary throw ArgumentNullException,
                        // which surfaces as a CacheException.
                        if (_cache.TryGetValue(workingSessionId, out param))
                        {
                            activityParameters = param.Parameters;
                            // A successful read counts as activity: refreshing LastAccess here
                            // postpones removal by CleanByExpiration.
                            param.LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
                        }
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CacheException("Error on the GetElement method for the Activity Parameters. " + ex.Message, ex);
                }
            }
            return activityParameters;
        }

        /// <summary>
        /// Method to keep an element alive
        /// </summary>
        /// <param name="workingSessionId"></param>
        internal void KeepAlive(string workingSessionId)
        {
            if (_cache != null)
            {
                try
                {
                    // lock the cache until we are done
                    lock (_cache)
                    {
                        // Get data from the Cache
                        ActivityParameters param;
                        // An unknown id is ignored silently, so a keep-alive cannot bring back an
                        // entry that has already been swept away.
                        if (_cache.TryGetValue(workingSessionId, out param))
                        {
                            //update the date time when updated
                            param.LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
                        }
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CacheException("Error on the KeepAlive method for the Activity Parameters. " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the number of items in the cache
        /// </summary>
        /// <returns></returns>
        internal int GetNumberOfItems()
        {
            // The count is read without taking the lock on the cache.
            int num = 0;
            if (_cache != null)
                num = _cache.Count;
            return num;
        }

        internal int GetMemorySize()
        {
            Int64 i;
            // The size is whatever CacheDumpFunctions.GetSizeOf reports for the whole dictionary.
            // Convert.ToInt32 throws OverflowException if that value exceeds Int32.MaxValue.
            i = CacheDumpFunctions.GetSizeOf(_cache);
            return Convert.ToInt32(i);
        }

        /// <summary>
        /// Returns the dictionary's last sweep time, which RequiresCleanUp compares against its
        /// interval.
        /// </summary>
        internal DateTime LastCleanUp()
        {
            try
            {
                return _cache.LastCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in LastCleanUp for the Activity Parameters Cache." + ex.Message, ex);
            }
        }

        /// <summary>
        /// While this flag is set, RequiresCleanUp reports that no cleanup is needed.
        /// </summary>
        internal bool ProcessingCleanUp()
        {
            try
            {
                return _cache.ProcessingCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in ProcessingCleanUp for the Activity Parameters Cache." + ex.Message, ex);
            }
        }

        /// <summary>
        /// Removes the elements not accessed in the last interval minutes
        /// </summary>
        /// <param name="interval"></param>
        internal void CleanByExpiration(int interval)
        {
            LogCacheFactory.Current.Debug("Running CleanByExpiration for the Activity Parameters Cache.");
            try
            {
                if (_cache != null)
                {
                    //Lock the cache until we are done
                    lock (_cache)
                    {
                        // When a sweep is already flagged as running, this call skips the scan.
                        if (!_cache.ProcessingCleanUp)
                        {
                            _cache.ProcessingCleanUp = true;
                            LogCacheFactory.Current.Debug("Clean up is starting.");
                            if (_cache.Count > 0)
                            {
                                // Keys are collected first and removed afterwards, because
                                // removing from a Dictionary while enumerating its Keys throws
                                // InvalidOperationException.
                                System.Collections.ObjectModel.Collection<string> keyCol = new System.Collections.ObjectModel.Collection<string>();
                                // Look for the old objects
                                foreach (string key in _cache.Keys)
                                {
                                    // Example: with interval 20 and LastAccess 10:00, the entry is
                                    // removed only once the time is past 10:20. At exactly 10:20
                                    // it is kept, because Compare must be strictly positive.
                                    if (DateTime.Compare(PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc, _cache[key].LastAccess.AddMinutes(interval)) > 0)
                                    {
                                        keyCol.Add(key);
                                    }
                                }
                                // Remove them
                                if (keyCol.Count > 0)
                                {
                                    for (int i = 0; i < keyCol.Count; ++i)
                                    {
                                        _cache.Remove(keyCol[i]);
                                    }
                                }
                            }
                            LogCacheFactory.Current.Debug("Clean up ended.");
                        }
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the CleanByExpiration method for the Activity Parameters Cache. " + ex.Message, ex);
            }
            finally
            {
                // Runs whether the sweep happened, was skipped or failed. LastCleanUp therefore
                // advances on every call, and RequiresCleanUp waits a full interval from this
                // moment.
                _cache.ProcessingCleanUp = false;
                _cache.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }

        /// <summary>
        /// Erase all.
        /// </summary>
        internal void ResetActivityParametersCache()
        {
            try
            {
                if (_cache != null)
                {
                    //Lock the cache until we are done
                    lock (_cache)
                    {
                        // Resetting LastCleanUp along with the contents means the next expiry
                        // check counts a full interval from the reset.
                        _cache.Clear();
                        _cache.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the ResetActivityParametersCache method. " + ex.Message, ex);
            }
        }
    }
}
