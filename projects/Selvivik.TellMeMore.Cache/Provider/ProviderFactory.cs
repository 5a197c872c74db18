/*
 * Builds and holds, once for each provider interface T, the providers listed in the configuration
 * section named after T. The first call to either getter loads that section, creates each listed
 * type through its parameterless constructor, calls Initialize with its name and extra settings,
 * and stores it by name. All state is static for each closed generic type and is filled under a
 * lock, so later calls only read the dictionary and the chosen default.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Selvivik.TellMeMore.Cache.Provider.Configuration;
using System.Globalization;
using System.Threading;
using System.Diagnostics.CodeAnalysis;



namespace Selvivik.TellMeMore.Cache.Provider
{
	public sealed class ProviderFactory<T> where T : IProvider
	{
		private static Dictionary<string, T> cacheInstances = new Dictionary<string, T>();
		private static string defaultProviderName;
		private static T defaultProvider;
		private static bool isCacheLoaded = false;
		private static object lockCache = new Object();

		/// <summary>
		/// Init the provider if the provider is not initied, protected by lock
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification="Final implementation should raise an SelvivikException")]
		private static void LoadProviders()
		{
			// Fast path that skips the lock once loading has finished.
			if (isCacheLoaded) return;
			Monitor.Enter(lockCache);  // Afin de ne pas avoir accès concurent d'initialisation du provider
			try
			{
				// Checked again inside the lock because another thread may have finished loading
				// while this one waited.
				if (isCacheLoaded) return;
				// The section name is the simple type name of T, without its namespace.
				ProviderSection section = ProviderSection.GetCurrent(typeof(T).Name);
				defaultProviderName = section.Providers.DefaultProvider;
				
				foreach (ProviderElement provider in section.Providers)
				{
					try
					{
						// Constructor failures arrive wrapped in TargetInvocationException; the
						// handler below unwraps them, so the inner exception is the constructor's
						// own.
						T newInstance = (T)Activator.CreateInstance(provider.Type);
						newInstance.Initialize(provider.Name, provider.Settings);
						cacheInstances.Add(provider.Name, newInstance);
					}
					catch (TargetInvocationException exInvocation)
					{
						throw new Exception(
							string.Format(
								CultureInfo.InvariantCulture,
								"Unable to load provider {0} from type {1}. See InnerException for more information.",
								provider.Name, 
								provider.Type 
							),
							exInvocation.InnerException
						);	
					}
					catch (Exception ex)
					{
						throw new Exception(
							string.Format(
								CultureInfo.InvariantCulture,
								"Error while initializing provider {0} from type {1}. See InnerException for more information.",
								provider.Name, 
								provider.Type 
							),
							ex
						);
					}
				}
				
				// An empty or missing default name leaves defaultProvider at default(T), which
				// GetDefaultProvider then returns.
				if (!string.IsNullOrEmpty(defaultProviderName))
				{
					try
					{
						defaultProvider = cacheInstances[defaultProviderName];
					}
					catch (KeyNotFoundException)
					{
						//if the provider is not configured in the file config... raise an exception
						throw new ConfigurationErrorsException(
							string.Format(
								CultureInfo.InvariantCulture, 
								"The provider {0} doesn't exist",
								defaultProviderName
							),
							section.ElementInformation.Source, 
							section.ElementInformation.LineNumber 
						);
					}
				}

				// Set only after every provider has been created and the default resolved; any
				// exception above leaves it false.
				isCacheLoaded = true;
			}
			finally
			{
				Monitor.Exit(lockCache);
			}
		}

		/// <summary>
		/// Static Method to get an instance of the default provider
		/// </summary>
		/// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification="Necessary, by design")]
        public static T GetDefaultProvider()
		{
            
			LoadProviders();
			return defaultProvider;
		}

		/// <summary>
		/// Get an instance of a provider who has a specific Name
		/// </summary>
		/// <param name="providerName"></param>
		/// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification="Necessary, by design")]
        public static T GetProvider(string providerName)
		{
            
			LoadProviders();
			// An unknown name yields default(T) rather than an exception; a null name makes
			// ContainsKey throw ArgumentNullException.
			if (cacheInstances.ContainsKey(providerName))
			{
				return cacheInstances[providerName];
			}
			else
			{
				return default(T);
			}
		}

		private ProviderFactory() { }
	}
}
