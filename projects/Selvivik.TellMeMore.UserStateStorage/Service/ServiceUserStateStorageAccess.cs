/*
 * Implements the user state storage WCF contract by forwarding each operation to the static
 * UserData store. Because the service is created anew for every call, UserData holds all shared
 * state and nothing lives on the instance. Each operation logs a debug entry, does its work
 * against UserData, and turns UserDataException into a FaultException carrying a
 * UserStateStorageServiceExceptionDetail, so clients receive the typed fault declared on the
 * interface. All operations except AddItem wrap any other exception the same way. AddItem, GetItem
 * on a hit, ReplaceItem and RemoveItem also start UserStateStorageCacheManager through a
 * delegate's BeginInvoke. That method reads the userStateStorage cache settings and purges expired
 * entries when UserData reports that a cleanup is due.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel; 
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.UserStateStorage.Content;
using Selvivik.TellMeMore.UserStateStorage.Exceptions;

using Selvivik.Log;
using System.Globalization;

namespace Selvivik.TellMeMore.UserStateStorage.Service
{
    /// <summary>
    /// See <see cref="IServiceUserStateStorageAccess"/>.
    /// </summary>
    [ServiceBehaviorAttribute(Namespace = "http://service.example/10/0/UserStateStorage", InstanceContextMode = InstanceContextMode.PerCall)]
    public sealed class ServiceUserStateStorageAccess : IServiceUserStateStorageAccess
    {
        //cache management
        private delegate void UserStateStorageCacheManagerDelegate(String key);

        /// <summary>
        /// Method associated with the blocking task
        /// This method checks the settings in the configuration, to perform the expiration.
        /// </summary>
        private static void UserStateStorageCacheManager(String key)
        {
            // Get the settings defined in the configuration.
	    CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("userStateStorage");

            //  Verifies the type of release.
            if (cacheSettings.LifecycleMode == LifecycleMode.TimeExpiration)
            {
                //  Check if the expiration date is set and if a check should be made.
                if (cacheSettings.ExpirationTime > 0 && UserData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                {
                    // This is reached only in TimeExpiration mode with an ExpirationTime above
                    // zero, and only when UserData says the configured check interval calls for a
                    // cleanup. Because && short-circuits, an ExpirationTime of 0 or less skips
                    // RequiresCleanUp entirely, so nothing is purged here in that case.
                    UserData.CleanByExpiration(cacheSettings.ExpirationTime);
                }
            }
            else
            {
                // Any other lifecycle mode does no cleanup and only logs this warning. The warning
                // is written on every triggering call, since each add, get hit, replace and remove
                // starts this method again.
                LogUserStateStorageFactory.Current.Warning("The Life Cycle Mode " + cacheSettings.LifecycleMode +  
                                                           " is not managed in the UserStateStorage Cache.");
            }
        } 


        /// <summary>
        /// Adds an object (serializable) for a user, the object will thus have to be retrieved through the GetItem method.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <param name="value">Value to store.</param>
        /// <returns>True in case of success.</returns>
        bool IServiceUserStateStorageAccess.AddItem(String userId, String key, object value)
        {
            // Starts false but is overwritten by SetObjectItem before it is returned; a
            // UserDataException leaves through the throw below instead.
            Boolean result = false;

            // The store call and the cleanup start sit inside the try so a UserDataException from
            // either can become a fault.
            try
            {
		// Logged before any storage work, so the entry appears even when the store then throws.
		LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture, 
                                                                       "Entering IServiceUserStateStorageAccess.AddItem for user {0} and key {1}.",
                                                                       userId, key));

                // Sets the key to the output results.
                result = UserData.SetObjectItem(userId, key, value);

                // Creates the blocking task in charge of managing the cache.
                UserStateStorageCacheManagerDelegate cacheManager = new UserStateStorageCacheManagerDelegate(UserStateStorageCacheManager);
                // BeginInvoke runs the cleanup on a thread-pool thread and returns at once, so the
                // caller does not wait for expiration processing. It is started after the item is
                // stored, whatever SetObjectItem returned.
                cacheManager.BeginInvoke(key, null, null);
            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // Only UserDataException is mapped in this operation. It becomes a typed fault
                // whose detail wraps the exception and whose reason text is its message tagged
                // with the current culture. Other exceptions leave AddItem unwrapped.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));
            }

            // Result.
            return result;
        }

        /// <summary>
        /// Retrieves an saved item.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>The saved object or null in case of error.</returns>
        Object IServiceUserStateStorageAccess.GetItem(String userId, String key)
        {
            // This is not initialised here; both branches below assign it and every catch throws,
            // so it is definitely assigned at the return.
            Object result;

            // Covers the existence check, the cleanup start and the read, so a failure in any of
            // them reaches the catches.
            try
            {
                // The entry is logged whether or not the key turns out to exist.
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.GetItem for user {0} and key {1}.",
                                                                       userId, key));

                // Verifies if the key does exist.
                if (UserData.KeyExists(userId, key))
                {
                    // Creates the blocking task in charge of managing the cache if a key is accessed.
                    UserStateStorageCacheManagerDelegate cacheManager = new UserStateStorageCacheManagerDelegate(UserStateStorageCacheManager);
                    // Cleanup is started only on a hit, before the value is read, so a miss never
                    // triggers expiration. The read itself still happens on this thread.
                    cacheManager.BeginInvoke(key, null, null);

                    // Returns the object.
                    result = UserData.GetObjectItem(userId, key);
                }
                else
                {
                    // A missing key is not an error; it is logged and answered with null. That is
                    // the same value a caller would get if the stored object were itself null, so
                    // ItemExists is how a client tells the two apart.
                    LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                           "IServiceUserStateStorageAccess.GetItem for user {0} and key {1} returns null.",
                                                                           userId, key));

                    // Returning null rather than throwing keeps a miss out of the fault path.
                    result = null;
                }

            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // UserDataException is caught first so its own detail is kept. The general catch
                // below must stay after it, because C# rejects a catch for a base type placed
                // before a derived one.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Every other exception raised inside the try is wrapped the same way, so clients
                // get the declared typed fault rather than an untyped one.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns either the stored object or null for a missing key.
            return result;
        }

        /// <summary>
        /// Whether an item already exists under a certain key.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>True in case the key exists false otherwise.</returns>
        Boolean IServiceUserStateStorageAccess.ItemExists(String userId, String key)
        {
            // Overwritten by KeyExists on success; failures throw instead of returning this
            // default.
            Boolean result = false;

            try
            {
                // ItemExists is a pure lookup and starts no cleanup, so polling for existence
                // never runs expiration.
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.ItemExists for user {0} and key {1} returns null.",
                                                                       userId, key));


                // Verifies the existence of a specific key.
                result = UserData.KeyExists(userId, key);
            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // Uses the same mapping as GetItem, so store errors reach the client as typed
                // faults.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Any other exception is wrapped too, with its message as the fault reason.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns true only when UserData reports the key exists for this user.
            return result;
        }

        /// <summary>
        /// Replaces an item at the specified key.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <param name="value">Value to store.</param>
        /// <returns>True in case of success false otherwise.</returns>
        Boolean IServiceUserStateStorageAccess.ReplaceItem(String userId, String key, object value)
        {
            // Stays false when the key is absent, so ReplaceItem never creates an entry; AddItem
            // is the way to do that.
            Boolean result = false;

            try
            {
                // Logged before the existence check, so even calls that replace nothing leave a
                // trace.
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.ReplaceItem for user {0} and key {1} returns null.",
                                                                       userId, key));

                // Existence is checked first, so a missing key yields false instead of reaching
                // ReplaceKey. For example, replacing "a" for a user who only has "b" returns false
                // and stores nothing.
                if (UserData.KeyExists(userId, key))
                {
                    // Replaces the key.
                    result = UserData.ReplaceKey(userId, key, value);
                }

                // Creates the blocking task in charge of managing the cache.
                UserStateStorageCacheManagerDelegate cacheManager = new UserStateStorageCacheManagerDelegate(UserStateStorageCacheManager);
                // Cleanup is started even when the key was missing and nothing was replaced.
                cacheManager.BeginInvoke(key, null, null);

            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // A UserDataException from the check, the replace or the cleanup start becomes a
                // typed fault.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Other failures are wrapped the same way, using their own message.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns true only when the key existed and ReplaceKey reported success.
            return result;
        }

        /// <summary>
        /// Removes an item from the storage.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>True in case of success false otherwise.</returns>
        Boolean IServiceUserStateStorageAccess.RemoveItem(String userId, String key)
        {
            // Stays false when there is nothing to remove.
            Boolean result = false;

            try
            {
                // Logged on entry, before the existence check.
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.RemoveItem for user {0} and key {1} returns null.",
                                                                       userId, key));


                // Uses the same guard as ReplaceItem: removing an absent key returns false without
                // calling RemoveKey, rather than failing.
                if (UserData.KeyExists(userId, key))
                {
                    // Removes the key.
                    result = UserData.RemoveKey(userId, key);
                }

                // Creates the blocking task in charge of managing the cache.
                UserStateStorageCacheManagerDelegate cacheManager = new UserStateStorageCacheManagerDelegate(UserStateStorageCacheManager);
                // Cleanup is started after the removal, and also when nothing was removed.
                cacheManager.BeginInvoke(key, null, null);
            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // Store errors become the typed fault declared for RemoveItem.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                     new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Other failures are wrapped too.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns true only when the key existed and RemoveKey reported success.
            return result;
        }

        /// <summary>
        /// Removes an entire user cache.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <returns>True in case of success false otherwise.</returns>
        Boolean IServiceUserStateStorageAccess.RemoveUserCache(String userId)
        {
            // Overwritten by RemoveUserCache; failures throw instead.
            Boolean result = false;

            try
            {
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.RemoveUserCache for user {0}.",
                                                                       userId));


                // Drops everything stored for the user in one call. Unlike the item operations, it
                // neither checks existence first nor starts the cleanup, so its result is whatever
                // UserData.RemoveUserCache reports.
                result = UserData.RemoveUserCache(userId);
            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // Store errors become the declared typed fault.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                     new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Other failures are wrapped with their own message.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns UserData's success flag for the whole user.
            return result;
        }

        /// <summary>
        /// Gets all (not null) user cache keys for a user, matching the TellMeMore assumption that
        /// user caches might contain optional keys.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <returns>The collection of the existing key.</returns>
        Collection<String> IServiceUserStateStorageAccess.GetUserKeys(String userId)
        {
            // Replaced by the collection UserData returns; every failure throws, so this empty
            // collection is not what a caller receives.
            Collection<String> result = new Collection<String>();

            try
            {
                // Logged with the user id only, since no key is involved.
                LogUserStateStorageFactory.Current.Debug(String.Format(CultureInfo.InvariantCulture,
                                                                       "Entering IServiceUserStateStorageAccess.GetUserKeys for user {0}.",
                                                                       userId));


                // The collection from UserData is returned as it comes, with no filtering or
                // copying in this method, and no cleanup is started.
                result = UserData.GetUserKeys(userId);

            }
            catch (UserDataException UDEex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(UDEex);
                // Store errors become the declared typed fault.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                     new FaultReason(new FaultReasonText(UDEex.Message, CultureInfo.CurrentCulture)));

            }
            catch (Exception ex)
            {
                // Assigns the exception type.
                UserStateStorageServiceExceptionDetail exceptionDetail = new UserStateStorageServiceExceptionDetail(ex);
                // Any other exception is wrapped the same way.
                throw new FaultException<UserStateStorageServiceExceptionDetail>(exceptionDetail,
                                                                                      new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
            }

            // Returns the keys UserData reported for the user.
            return result;
        }
    }
}
