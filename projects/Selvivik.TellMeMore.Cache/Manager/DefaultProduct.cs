/*
 * Caches the default product settings and the product documentation through the provider chosen
 * from the "defaultProductCache" settings. Each of the two data kinds has a get, an add and a
 * reset, all forwarded straight to the provider. CacheException passes through unchanged, and any
 * other failure is wrapped with a message naming the method.
 */
using System;
using System.ServiceModel;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.BusinessData.Product;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Manager
{
	public sealed class DefaultProduct
	{
		/// <summary>
		/// Holds the last resolved provider. It is returned unchanged while the settings section is
		/// missing and is null until the section has been found once.
		/// </summary>
		static IDefaultProductCache _provider;

		/// <summary>
		/// Reads the settings on every access. Local selects "local" and every other location
		/// selects "distant". A provider lacking IDefaultProductCache fails the cast inside the
		/// caller's try.
		/// </summary>
		internal static IDefaultProductCache CurrentProvider
		{
			get
			{
				CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("defaultProductCache");
				if (settings != null)
				{
					if (settings.CacheLocation == CacheLocation.Local)
					{
						_provider = (IDefaultProductCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
					}
					else
					{
						_provider = (IDefaultProductCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
					}
				}
				return _provider;
			}
		}
		
		#region ProductSettingsData
		/// <summary>
		/// gets the default product with languages in requiredLanguages
		/// </summary>
		public static ProductSettingsData GetDefaultProduct(Collection<string> requiredLanguages)
		{
			try
			{
				// requiredLanguages is passed on as is. Matching languages, and handling a null or
				// empty collection, are left to the provider.
				return CurrentProvider.GetDefaultProduct(requiredLanguages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetDefaultProduct method ", e);
			}
		}

		/// <summary>
		/// Adds or update the product in the cache
		/// </summary>
		public static bool AddDefaultProduct(ProductSettingsData product)
		{
			try
			{
				// The provider's boolean is returned directly; this layer checks nothing about
				// product before forwarding.
				return CurrentProvider.AddDefaultProduct(product);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddDefaultProduct method", e);
			}
		}

		/// <summary>
		/// Removes all the default products from cache
		/// </summary>
		public static void ResetDefaultProductCache()
		{
			try
			{
				// Clears only the product settings entries; the documentation has its own reset
				// below.
				CurrentProvider.ResetDefaultProductCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the ResetDefaultProductCache method.", e);
			}
		}
		#endregion
		
		#region ProductDocumentationDictionary
		/// <summary>
		/// Returns the product documentation
		/// </summary>
		public static ProductDocumentationDictionary GetDefaultProductDocumentation()
		{
			try
			{
				// No key is passed, so which documentation comes back depends only on the selected
				// provider.
				return CurrentProvider.GetDefaultProductDocumentation();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetDefaultProductDocumentation method ", e);
			}
		}

		/// <summary>
		/// Adds the product documentation in the cache
		/// </summary>
		public static bool AddDefaultProductDocumentation(ProductDocumentationDictionary document)
		{
			try
			{
				return CurrentProvider.AddDefaultProductDocumentation(document);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddDefaultProductDocumentation method", e);
			}
		}

		/// <summary>
		/// Removes the product documentation from the cache
		/// </summary>
		public static void ResetDefaultProductDocumentationCache()
		{
			try
			{
				CurrentProvider.ResetDefaultProductDocumentationCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the ResetDefaultProductDocumentationCache method.", e);
			}
		}
		#endregion

		/// <summary>
		/// The private constructor stops instantiation; only the static members are used.
		/// </summary>
		private DefaultProduct()
		{
		}
	}
}
