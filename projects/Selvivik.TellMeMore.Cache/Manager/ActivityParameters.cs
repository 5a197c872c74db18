/*
 * Stores, reads, refreshes and clears activity parameters keyed by working session id. Every
 * public method first reads CurrentProvider, which picks the local or distant cache provider from
 * the "activityParametersCache" settings, and then forwards its arguments unchanged. Failures
 * reach the caller as CacheException: one already of that type passes through as is, and any other
 * exception is wrapped with a message naming the method.
 */
using System;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Cache.Exceptions;

namespace Selvivik.TellMeMore.Cache.Manager
{
    public sealed class ActivityParameters
    {
        /// <summary>
        /// Holds the last provider chosen. When the settings section is missing, this value is
        /// returned unchanged, so it stays null until settings have been found once.
        /// </summary>
        static IActivityParametersCache _provider;

        /// <summary>
        /// Re-reads the settings on every access, so a change of CacheLocation takes effect on the
        /// next call. Any location other than Local selects "distant". The cast throws
        /// InvalidCastException if the factory's provider does not implement
        /// IActivityParametersCache.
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

        /// <summary>
        /// The Types. prefix is needed because inside this class the bare name ActivityParameters
        /// means this manager class, not the data type.
        /// </summary>
        public static bool AddActivityParameters(string workingSessionId, Types.ActivityParameters parameters)
        {
            bool result = false;
            // The provider is fetched inside the try, so a null provider (NullReferenceException)
            // or a failed cast also ends up as a wrapped CacheException.
            try
            {
                result = CurrentProvider.AddActivityParameters(workingSessionId, parameters);
            }
            catch (CacheException)
            {
                // Rethrows without wrapping, so a provider's CacheException keeps its stack and is
                // not nested inside a second one. This clause must come before the general
                // Exception clause, which would otherwise catch it.
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddActivityParameters method ", e);
            }

            return result;
        }

        public static Types.ActivityParameters GetActivityParameters(string workingSessionId)
        {
            Types.ActivityParameters result = null;
            try
            {
                result = CurrentProvider.GetActivityParameters(workingSessionId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the GetActivityParameters method ", e);
            }

            return result;
        }

        public static void KeepActivityParametersAlive(string workingSessionId)
        {
            try
            {
                CurrentProvider.KeepActivityParametersAlive(workingSessionId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the KeepActivityParametersAlive method ", e);
            }
        }

        public static void ResetActivityParametersCache()
        {
            try
            {
                CurrentProvider.ResetActivityParametersCache();
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the ResetActivityParametersCache method ", e);
            }
        }

        /// <summary>
        /// The private constructor stops instantiation; the class is used only through its static
        /// members.
        /// </summary>
        private ActivityParameters()
        {
        }
    }
}
