using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Manager;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.Cache.Provider;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// Resource Cache Manager
	/// </summary>
	public sealed class Resource
	{
        private Resource()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// Last resolved provider, kept when the resourceCache section is missing.
		/// </summary>
		static IResourceCache _provider;
		internal static IResourceCache CurrentProvider
		{
			get
			{
                // The configuration is read on every call, so each method uses the currently
                // configured location.
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("resourceCache");

                if (configSection != null)
                {
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (IResourceCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (IResourceCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Checks whether a resource exists in the cache
		/// </summary>
		public static bool ResourceExists(string languageId, string customerName, string resourceName)
		{
			try
			{
				// The provider decides whether the lookup is by language, customer and name.
				return CurrentProvider.ResourceExists(languageId, customerName, resourceName);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddResource method ", ex);
			}
		}

		/// <summary>
		/// Adds a collection of resource to the cache
		/// </summary>
		public static void AddResources(string customerName, ResourceElementCollection collection)
		{
			try
			{
				// The provider is responsible for adding the whole collection under the customer
				// name.
				CurrentProvider.AddResources(customerName, collection);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddResource method ", ex);
			}
		}

		/// <summary>
		/// Retrieves a resource according to its name, languageId and tellmemore product / customer
		/// </summary>
		public static string GetResource(string languageId, string customerName, string resourceName)
		{
			try
			{
				// The provider's result is returned as is, including null.
				return CurrentProvider.GetResource(languageId, customerName, resourceName);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the GetResource method ", ex);
			}
		}

		/// <summary>
		/// Retrieves the Name of the resource identified by its id
		/// </summary>
		/// <param name="resourceId">Identifier of the resource</param>
		/// <returns>The resource name as a string.</returns>
		public static string GetResourceName(int resourceId)
		{
			string resourceName = null;
			try
			{
				// Empty and null names are both normalized to null, so callers need only check for
				// null.
				resourceName = CurrentProvider.GetResourceName(resourceId);
				if (string.IsNullOrEmpty(resourceName))
				{
					resourceName = null;
				}
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the GetResourceName method ", ex);
			}

			return resourceName;
		}

		/// <summary>
		/// Method to save in cache the languages for fallback on resources
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "Design choice for the cache to use Generic types in member signature")]
		public static void AddFallbackLanguages(Dictionary<string, Collection<string>> languages)
		{
			try
			{
				// The dictionary maps a language id to its collection of fallback language ids.
				CurrentProvider.AddFallbackLanguages(languages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddFallbackLanguages method ", ex);
			}
		}

		/// <summary>
		/// Returns the fallback languages stored for a single language id, as given by the
		/// provider.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "Design choice for the cache to use Generic types in member signature")]
		public static Collection<string> GetFallbackLanguage(string languageId)
		{
			try
			{
				// Behaviour for an unknown language id depends on the provider.
				return CurrentProvider.GetFallbackLanguage(languageId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the GetFallbackLanguage method ", ex);
			}
		}

		/// <summary>
		/// Returns the whole fallback map held by the provider.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "Design choice for the cache to use Generic types in member signature")]
		public static Dictionary<string, Collection<string>> GetFallbackLanguages()
		{
			try
			{
				return CurrentProvider.GetFallbackLanguages();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the GetFallbackLanguages method ", ex);
			}
		}

		/// <summary>
		/// Method to save resource IDs in cache
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists",
			Justification = "Design choice for the cache to use List only with a Deserialize Class")]
		public static void AddResourceIds(List<ResourceElement> collection)
		{
			try
			{
				// The List parameter is kept because it is used with a deserialize class, as the
				// suppression notes.
				CurrentProvider.AddResourceIds(collection);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddResourceIds method ", ex);
			}
		}

		/// <summary>
		/// Method to reset the resource cache.
		/// </summary>
		public static void ResetResourceCache()
		{
			try
			{
				// Only the resource cache is reset; fallback languages have their own reset
				// method.
				CurrentProvider.ResetResourceCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the ResetResourceCache method ", ex);
			}
		}

		/// <summary>
		/// Method to reset the fallback language cache.
		/// </summary>
		public static void ResetFallbackLanguageCache()
		{
			try
			{
				CurrentProvider.ResetFallbackLanguageCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the ResetFallbackLanguageCache method ", ex);
			}
		}

		/// <summary>
		/// Method to check wether resource cache (table) is built
		/// </summary>
		/// <returns>true if it exists and false if it does not exist</returns>
		public static bool ResourceCacheExists(string languageId, string customerName)
		{
			try
			{
				// The public name says Exists, but it asks the provider whether the table for this
				// language and customer has been built.
				return CurrentProvider.ResourceCacheBuilt(languageId, customerName);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the ResourceCacheExists method ", ex);
			}
		}

		/// <summary>
		/// Method to check wether resourceIds table is built
		/// </summary>
		/// <returns>true if it exists and false if it does not exist</returns>
		public static bool ResourceIdsCacheExists()
		{
			try
			{
				// Reports whether the resource id table has been built, not whether any given id
				// is present.
				return CurrentProvider.ResourceIdsCacheBuilt();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the ResourceIdsCacheExists method ", ex);
			}
		}

		/// <summary>
		/// Method to check wether fallbackLanguage table is built
		/// </summary>
		/// <returns>true if it exists and false if it does not exist</returns>
		public static bool FallbackLanguagesCacheExists()
		{
			try
			{
				// Lets callers check whether the fallback language table is built before loading
				// it.
				return CurrentProvider.FallbackLanguageCacheBuilt();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the FallbackLanguagesCacheExists method ", ex);
			}
		}
	}
}
