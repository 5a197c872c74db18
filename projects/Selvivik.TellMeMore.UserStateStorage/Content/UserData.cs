/*
 * Static access layer over the shared UserDataDictionary. It holds one store of string-keyed
 * objects per user id, created on the first write and looked up by user id and then key.
 * Single-key operations check KeyExists first, and changes made by SetObjectItem, ReplaceKey and
 * RemoveKey stamp the user's LastAccess with the current UTC time. A periodic caller asks
 * RequiresCleanUp whether to run CleanByExpiration, which drops users whose LastAccess is older
 * than a cutoff. Failures are rethrown wrapped in UserDataException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;


namespace Selvivik.TellMeMore.UserStateStorage.Content
{

	public sealed class UserData
	{
		/// <summary>
		/// Private constructor: the class is used only through its static members.
		/// </summary>
		private UserData()
		{ }
		
		/// <summary>
		/// Guards only the check-and-set of ProcessingCleanUp in CleanByExpiration; no other member
		/// here takes a lock.
		/// </summary>
		private static readonly object cleanUpLock = new object();
		#region
		
		public static bool KeyExists(string userId, string key)
		{
			bool returnValue = false;

			try
			{
				// A missing instance or an unknown user yields false rather than an exception, so
				// callers can probe users who never stored anything.
				if (UserDataDictionary.Instance != null && UserDataDictionary.Instance.ContainsKey( userId ) )
				{
					returnValue = UserDataDictionary.Instance[userId].ContainsKey( key );
					
				}
				
				return returnValue;
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while checking if the key '" + key + "' for user " + userId + " exists.", ex);
			}
		}
		
		public static object GetObjectItem(string userId, string key)
		{
			object returnValue = null;
			
			try
			{
				// An absent user or key returns null, which callers can't tell apart from a stored
				// null value; KeyExists distinguishes the two.
				if (KeyExists( userId, key ))
				{
					returnValue = UserDataDictionary.Instance[userId][key];
				}
				
				return returnValue;
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while retreiving object for the key '" 
				                                     + key + " for user " + userId + "'.", ex);
			}
		}
		
		public static bool SetObjectItem(string userId, string key, object value)
		{
			bool successful = false;
			
			try
			{
				// Upsert: an existing key is overwritten in place, otherwise the user's store is
				// created on demand and the key added; both branches return true, so the method
				// returns true on every path that doesn't throw.
				if (KeyExists( userId, key))
				{
					UserDataDictionary.Instance[userId][key] = value;	
					UserDataDictionary.Instance[userId].LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
					successful = true;
				}
				else
				{
					if (!UserDataDictionary.Instance.ContainsKey(userId) )
					{
						UserDataDictionary.Instance.Add(userId, new UserDataContentDictionary());
					}
					
					UserDataDictionary.Instance[userId].Add(key, value);	
					UserDataDictionary.Instance[userId].LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
					return true;
				}
				
				return successful;
				
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while adding the key[" + key + "] for userId " + userId + ".", ex);
			}
		}
		
		/// <summary>
		/// Unlike SetObjectItem this never adds: a missing user or key returns false and leaves
		/// LastAccess untouched.
		/// </summary>
		public static bool ReplaceKey(string userId, string key, object value)
		{
			bool successful = false;
			
			try
			{
				if (KeyExists(userId, key))
				{
					UserDataDictionary.Instance[userId][key] = value;
					UserDataDictionary.Instance[userId].LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
					successful = true;
				}
				
				return successful;
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while replacing the key[" + key + "] for userId " + userId + ".", ex);
			}
		}
		
		public static bool RemoveKey(string userId, string key)
		{
			bool successful = false;
			
			try
			{
				
				if (KeyExists(userId, key))
				{
					successful = UserDataDictionary.Instance[userId].Remove(key);	
					// LastAccess is refreshed after removal, so the user's smaller store still
					// counts as recently active for expiry.
					UserDataDictionary.Instance[userId].LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
				}
				
				return successful;
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while removing the key[" + key + "] for user " + userId + ".", ex);
			}
		}
		
		/// <summary>
		/// Drops the user's whole store whatever its LastAccess, and returns false for an unknown
		/// user; CleanByExpiration calls it once per expired user.
		/// </summary>
		public static bool RemoveUserCache(string userId)
		{
			bool successful = false;
			
			try 
			{
				if ( UserDataDictionary.Instance.ContainsKey( userId ) )
				{
					UserDataDictionary.Instance.Remove( userId );
					successful = true;
				}
				
				return successful;

			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while removing the user cache for [" + userId + "].", ex);
			}

		}

		public static Collection<string> GetUserKeys(string userId)
		{
			Collection<string> userKeys = new Collection<string>();
			
			try 
			{
				// An unknown user gives an empty collection, not null; the keys are copied out, so
				// callers can change the store while walking the result.
				if (UserDataDictionary.Instance.ContainsKey( userId ))
					foreach (KeyValuePair<string, object> kvp in UserDataDictionary.Instance[userId])
					{
						userKeys.Add(kvp.Key);
					}
				
				return userKeys;
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while retrieving keys for user [" + userId + "].", ex);
			}
		}
		
		/// <summary>
		/// True only when no pass is running and more than interval minutes have passed since
		/// LastCleanUp: with interval 15 and LastCleanUp at 10:00 UTC, 10:15 gives false and 10:16
		/// gives true.
		/// </summary>
		public static bool RequiresCleanUp(int interval)
		{
			bool shouldCleanUp = false;
			
			try
			{
				if ( !UserDataDictionary.Instance.ProcessingCleanUp )
				{
					if (DateTime.Compare(PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc, UserDataDictionary.Instance.LastCleanUp.AddMinutes(interval)) > 0)
					{
						shouldCleanUp = true ;
					}				
				}
			}
			catch (Exception ex)
			{
				throw new UserDataException("Error while asking if the Clean up is necessary.", ex);
			}
			
			return shouldCleanUp;
		}
		
		public static void CleanByExpiration(int minutes)
		{
			//minutes has to be negative so it substracts from the current UTC time
			
			Selvivik.Log.LogCacheFactory.Current.Info("Starting CleanByExpiration for UserStateStorage for " +
			                                         minutes.ToString(CultureInfo.InvariantCulture) + " minutes.");
			
			// The sign is normalized, so 30 and -30 both mean thirty minutes ago; zero returns
			// before the flag is touched.
			if (minutes > 0 ) 
				minutes *= -1;
			
			if( minutes == 0 ) return;
			
			// The flag check and set are done together under a lock, so only one thread can pass
			// this check.
			bool startCleanUp = false;
			lock (cleanUpLock)
			{
				if ( !UserDataDictionary.Instance.ProcessingCleanUp )
				{
					UserDataDictionary.Instance.ProcessingCleanUp = true ;
					startCleanUp = true;
				}
			}
			if ( startCleanUp )
			{
				
				Selvivik.Log.LogCacheFactory.Current.Debug("Starting clean up of UserStateStorage");
				
				// Cutoff is now plus the negative offset: with minutes -30 at 12:00 UTC it is
				// 11:30, and a user last seen at 11:20 is expired.
				DateTime minimumDateTime = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc.AddMinutes(minutes);

				// Keys are collected first and removed after the loop, because removing from a
				// Dictionary while enumerating it makes the enumerator throw.
				Collection<string> itemsToRemove = new Collection<string>();
				
				try
				{
					foreach (KeyValuePair<string, UserDataContentDictionary> kvp in UserDataDictionary.Instance)
				    {
						try
						{
				    		if ( DateTime.Compare(minimumDateTime, kvp.Value.LastAccess) > 0 )
							{
							  	Log.LogCacheFactory.Current.Info("Need to remove Key "+kvp.Key+" because last access was "+kvp.Value.LastAccess.ToString()+" and minimum DateTime was "+minimumDateTime.ToString());
								itemsToRemove.Add( kvp.Key );
				                
							}
						}
						catch (Exception)
						{}
				    }
					
					if (itemsToRemove.Count > 0)
					{
                        Log.LogCacheFactory.Current.Info(itemsToRemove.Count.ToString(CultureInfo.InvariantCulture) + " items to remove.");
                        
				    	for (int i = 0; i < itemsToRemove.Count; i++)
				    	{
				    		try 
				    		{
					    		// Each removal is caught on its own, so one failure is logged and
					    		// the remaining users are still removed.
					    		RemoveUserCache(itemsToRemove[i]);
				    		}
							catch (UserDataException er)
							{
								Selvivik.Log.LogCacheFactory.Current.Warning("UserDataException while removing a user Cache (" + i + "). Removing continues. " + er.Message);
							}
				    		catch (Exception exerr)
							{
								Selvivik.Log.LogCacheFactory.Current.Warning("Unexcepted Exception while removing a user Cache (" + i + "). Removing continues. " + exerr.Message);
							}
				    		
						}
				    	// LastCleanUp moves forward only when at least one user was removed; a
				    	// pass that finds nothing leaves it unchanged, so RequiresCleanUp can keep
				    	// reporting true.
				    	UserDataDictionary.Instance.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc ;
					}
				
				} 
				catch (Exception ex)
				{
					throw new UserDataException("Error while Cleaning by Expiration Time.", ex);
				}
				finally
				{
					// Runs even when the pass throws, so the busy flag is cleared and later passes
					// are not blocked.
					UserDataDictionary.Instance.ProcessingCleanUp = false ;
					Selvivik.Log.LogCacheFactory.Current.Debug("ended clean up of UserStateStorage");
				}
			}
		}
		#endregion
	}
}
