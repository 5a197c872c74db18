/*
 * Builds a combined dump of the content caches, which may be split between a local and a distant
 * provider. The activities, grammar and common content settings together decide which providers
 * are used: a provider is used if at least one of the three sections names its location. Dump
 * collects the local entries first and then appends the distant ones.
 */
using System;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Exceptions;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Manager.Content
{
	public sealed class Global
	{
		/// <summary>
		/// Both fields keep their previous value when any of the three sections is missing, because
		/// the getters assign them only inside that null check.
		/// </summary>
		static IContentCache _distantProvider;
		static IContentCache _localProvider;

		/// <summary>
		/// Example: activities Local, grammar Distant and common Local makes both this and
		/// LocalProvider non-null. All three set to Local leaves this null.
		/// </summary>
		internal static IContentCache DistantProvider
		{
			get
			{
				CacheSettingsSection activitiesCacheSettings = CacheSettingsSection.GetCacheSettings("activitiesCache");
				CacheSettingsSection grammarCacheSettings = CacheSettingsSection.GetCacheSettings("grammarCache");
				CacheSettingsSection commonCacheSettings = CacheSettingsSection.GetCacheSettings("commonContentCache");
		
				if ((activitiesCacheSettings != null) && (grammarCacheSettings != null) && (commonCacheSettings != null))
				{
					if ((activitiesCacheSettings.CacheLocation == CacheLocation.Distant) ||
						(grammarCacheSettings.CacheLocation == CacheLocation.Distant) ||
						(commonCacheSettings.CacheLocation == CacheLocation.Distant) )
					{
						_distantProvider = (IContentCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
					}
					else
					{
						_distantProvider = null;
					}
				}
				return _distantProvider;
			}
		}

		/// <summary>
		/// This mirrors DistantProvider. It is null only when all three sections are present and
		/// none of them is Local.
		/// </summary>
		internal static IContentCache LocalProvider
		{
			get
			{
				CacheSettingsSection activitiesCacheSettings = CacheSettingsSection.GetCacheSettings("activitiesCache");
				CacheSettingsSection grammarCacheSettings = CacheSettingsSection.GetCacheSettings("grammarCache");
				CacheSettingsSection commonCacheSettings = CacheSettingsSection.GetCacheSettings("commonContentCache");
		
				if ((activitiesCacheSettings != null) && (grammarCacheSettings != null) && (commonCacheSettings != null))
				{
					if ((activitiesCacheSettings.CacheLocation == CacheLocation.Local) ||
						(grammarCacheSettings.CacheLocation == CacheLocation.Local) ||
						(commonCacheSettings.CacheLocation == CacheLocation.Local) )
					{
						_localProvider = (IContentCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
					}
					else
					{
						_localProvider = null;
					}
				}
				return _localProvider;
			}
		}

		/// <summary>
		/// Each provider property is read twice, once in the test and once in the call, and each
		/// read goes back to the settings.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
			// Starts empty, so that with neither provider present the method returns an empty
			// collection, not null.
			Collection<CacheDump> result = new Collection<CacheDump>();
			try
			{
				if (LocalProvider != null)
				{
					// The local dump replaces the empty starting collection. The distant entries
					// are then added to the collection object that the local provider returned.
					result = LocalProvider.DumpContent();
				}

				if (DistantProvider != null)
				{
					Collection<CacheDump> distantDump = DistantProvider.DumpContent();
					foreach (CacheDump dump in distantDump)
					{
						result.Add(dump);
					}
				}
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the Dump method of the content cache.", e);
			}
			return result;
		}

		private Global()
		{
		}
	}
}
