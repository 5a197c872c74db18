/*
 * Builds the combined cache dump for monitoring from the content cache and the localized strings
 * cache, in that order, by copying each partial dump into a single new collection.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache.Exceptions;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// Global Cache Manager
	/// </summary>
	public sealed class Global
	{
        private Global()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// Manager method for the content and localized strings cache dumps.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
            Collection<CacheDump> result = new Collection<CacheDump>();
			try
			{

                Collection<CacheDump> partialResult = Selvivik.TellMeMore.Cache.Manager.Content.Global.Dump();
                foreach (CacheDump dump in partialResult)
                {
                    result.Add(dump);
                }

                // Reuses the variable for the second dump. Localized string entries follow all
                // content entries, so 4 content dumps and 2 string dumps give 6 entries.
                partialResult = Selvivik.TellMeMore.Cache.Manager.LocalizedStringsCache.Global.Dump();
                foreach (CacheDump dump in partialResult)
                {
                    result.Add(dump);
                }

			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the Dump method of the cache.", ex);
			}
			return result;
		}

	}
}
