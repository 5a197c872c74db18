using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.UserStateStorage.Access;
using Selvivik.TellMeMore.UserStateStorage.Exceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.UserStateStorage
{
	/// <summary>
	/// This class is intended to be the central technical administration point
	/// for the UserStateStorage module of the TMM project.
	///</summary>
	public sealed class UserStateStorageManager
	{
		/// <summary>
		/// Stores the current provider instance used by the Manager
		/// and all the subsequent class who need to be configured with this provider.
		/// </summary>
		private static IUserStateStorage _provider;

		/// <summary>
		/// The private constructor prevents instances; all members are static.
		/// </summary>
		private UserStateStorageManager()
		{
		}

        /// <summary>
        /// Returns the current provider of the Manager.
        /// If cache settings are found, calls the provider factory
        /// to get the provider matching the configured cache location.
        /// </summary>
        internal static IUserStateStorage CurrentProvider
        {
            get
            {
                // Settings are read again on every access, so each call picks the provider for the
                // cache location configured at that moment.
                var currentProviderSettings = CacheSettingsSection.GetCacheSettings("userStateStorage");
                if (currentProviderSettings != null)
                {
                    // Any location other than Local resolves to the "distant" provider; the result
                    // overwrites the shared static field on each read.
                    _provider = 
                        currentProviderSettings.CacheLocation == CacheLocation.Local ? 
                            (IUserStateStorage)ProviderFactory<UserStateStorageProviderBase>.GetProvider("local") :
                            (IUserStateStorage)ProviderFactory<UserStateStorageProviderBase>.GetProvider("distant");
                }
                // When no "userStateStorage" settings exist, the last provider assigned is
                // returned, which stays null if none was ever set.
                return _provider;
            }
        }

		/// <summary>
		/// Retrieves a chunk of state for a given user cache key.
		/// </summary>
		/// <param name="userId">The user's uuid</param>
		/// <param name="key">The key specifying the user's state to retrieve.</param>
		/// <returns>The matching user state</returns>
		public static object GetObject(string userId, string key)
		{
			// A missing key yields null rather than an error, so callers cannot tell an absent
			// item from a stored null.
			object value = null;

			try
			{
                // CurrentProvider is read once for the check and again for the fetch, so settings
                // are resolved twice per call.
                if (CurrentProvider.ItemExists(userId, key))
				{
                    value = CurrentProvider.GetItem(userId, key);
				}
			}
			catch (SelvivikException ex)
			{
				// Errors already in the Selvivik hierarchy are wrapped here; every other exception
				// is wrapped by the next handler, so callers only ever see
				// UserStateStorageException.
				throw new UserStateStorageException("Error in the GetObject method for user " + userId + " and key " + key + ".", ex);
			}
			catch (Exception ex)
			{
				throw new UserStateStorageException("Unexpected Error in the GetObject method for user " + userId + " and key " + key + ".", ex);
			}

			return value;
		}

		/// <summary>
		/// Stores a chunk of state for a given user cache key.
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns>Whether the value was successfully added to the provider</returns>
		public static bool SetObject(string userId, string key, object value)
		{
			var returnValue = false;

			try
			{
                // Existence decides between AddItem and ReplaceItem, so a value is written whether
                // or not the key is already present.
                if (!CurrentProvider.ItemExists(userId, key))
				{
                    returnValue = CurrentProvider.AddItem(userId, key, value);
				}
				else
				{
                    returnValue = CurrentProvider.ReplaceItem(userId, key, value);
				}
			}
			catch (SelvivikException ex)
			{
				throw new UserStateStorageException("Error in the SetObject method for user " + userId + " and key " + key + ".", ex);
			}
			catch (Exception ex)
			{
				throw new UserStateStorageException("Unexpected Error in the SetObject method for user " + userId + " and key " + key + ".", ex);
			}

			return returnValue;
		}


		/// <summary>
		/// Removes a chunk of state for a given user cache key.
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="key"></param>
		/// <returns>A boolean value indicating whether the object has been removed or not.</returns>
		public static bool DeleteObject(string userId, string key)
		{
			var returnValue = false;

			try
			{
                // A key that does not exist is reported as false without calling RemoveItem.
                if (CurrentProvider.ItemExists(userId, key))
				{
                    returnValue = CurrentProvider.RemoveItem(userId, key);
				}
			}
			catch (SelvivikException ex)
			{
				throw new UserStateStorageException("Error in the DeleteObject method for user " + userId + " and key " + key + ".", ex);
			}
			catch (Exception ex)
			{
				throw new UserStateStorageException("Unexpected Error in the DeleteObject method for user " + userId + " and key " + key + ".", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Removes all chunk of state for a given user uuid.
		/// </summary>
		/// <param name="userId">The user' uuid</param>
		/// <returns>A boolean value indicating whether the user cache has been removed or not.</returns>
		public static bool DeleteUserCache(string userId)
		{
			var returnValue = false;

			try
			{
                    // Unlike the per-key methods, there is no existence check; the provider's own
                    // result is returned.
                    returnValue = CurrentProvider.RemoveUserItems(userId);
			}
			catch (SelvivikException ex)
			{
				throw new UserStateStorageException("Error in the DeleteUserCache method for user " + userId + ".", ex);
			}
			catch (Exception ex)
			{
				throw new UserStateStorageException("Unexpected Error in the DeleteUserCache method for user " + userId + ".", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Gets the list of user cache keys for a given user uuid.
		/// </summary>
		/// <param name="userId">The user uuid</param>
		/// <returns>The list of user cache keys</returns>
		public static Collection<string> GetUserKeys(string userId)
		{
			// This empty collection is replaced by whatever the provider returns, including null,
			// and is kept only if that call throws, in which case the exception propagates
			// instead.
			var returnValue = new Collection<string>();

			try
			{
                    returnValue = CurrentProvider.GetUserKeys(userId);
			}
			catch (SelvivikException ex)
			{
				throw new UserStateStorageException("Error in the GetUserKeys method for user " + userId + ".", ex);
			}
			catch (Exception ex)
			{
				throw new UserStateStorageException("Unexpected Error in the GetUserKeys method for user " + userId + ".", ex);
			}

			return returnValue;
		}
	}
}
