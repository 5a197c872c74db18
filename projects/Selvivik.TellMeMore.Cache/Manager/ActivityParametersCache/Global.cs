/*
 * Returns a dump of the activity parameters cache. The provider is chosen from the same
 * "activityParametersCache" settings as the ActivityParameters manager, so both resolve to the
 * same location. Errors other than CacheException are wrapped with a message naming this cache.
 */
using System;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Manager.ActivityParametersCache
{
	public sealed class Global
	{
		/// <summary>
		/// This field is separate from the manager's own field. It keeps the last choice and is
		/// returned when the settings section is missing.
		/// </summary>
		static IActivityParametersCache _provider;
		
		/// <summary>
		/// Local selects "local"; every other location selects "distant". The result is recomputed
		/// on each read.
		/// </summary>
		internal static IActivityParametersCache CurrentProvider
		{
			get
			{
				CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("activityParametersCache");
				if (settings != null)
				{
					if (settings.CacheLocation == CacheLocation.Local)
					{
						_provider = (IActivityParametersCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
					}
					else
					{
						_provider = (IActivityParametersCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
					}
				}
				return _provider;
			}
		}
		
		public static Collection<CacheDump> Dump()
        {
            try
            {
                return CurrentProvider.DumpActivityParameters();
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the Dump method of the Activity Parameters cache.", e);
            }
        }

		private Global()
		{
		}
	}
}
