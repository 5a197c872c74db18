using System;
namespace Selvivik.TellMeMore.Cache.ProductSettings
{
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.Cache.Exceptions;

    /// <summary>
    /// Cache for the DefaultProductDocumentation.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used as a Singleton")]
    internal class DefaultDocumentation
    {
        private Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary _cache = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        internal static DefaultDocumentation Instance
        {
            get
            {
                return Selvivik.Types.Singleton<DefaultDocumentation>.Instance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="DefaultDocumentation"/> class from being created.
        /// </summary>
        private DefaultDocumentation()
        {
            _cache = new Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary();
        }

        /// <summary>
        /// Adds the default documentation for the product.
        /// </summary>
        /// <param name="documentation">The documentation.</param>
        /// <returns>True if we could add the default product documentation</returns>
        internal bool AddDefaultProductDocumentation(Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary documentation)
        {
            bool result = false;
            try
            {
                // A fresh dictionary is created just to serve as the lock object; _cache is then
                // replaced by the caller's own dictionary reference.
                _cache = new Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary();

                lock (_cache)
                {
                    // The whole documentation set is replaced, not merged, and a null argument
                    // leaves the cache null.
                    _cache = documentation;
                    result = true;
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the AddDefaultProductDocumentation method. " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the default documentation.
        /// </summary>
        /// <returns>The ProductDocumentationDictionary</returns>
        internal Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary GetDefaultDocumentation()
        {
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // The cast to the base Dictionary type is used to read Count.
                        if (((System.Collections.Generic.Dictionary<Selvivik.TellMeMore.BusinessData.Product.DocumentationType, System.Collections.Generic.Dictionary<string, string>>)_cache).Count > 0)
                        {
                            return _cache;
                        }
                        else
                        {
                            // An empty dictionary is reported as null, the same as a reset cache.
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the DefaultDocumentationDictionary method. " + ex.Message, ex);
            }            
        }

        /// <summary>
        /// Returns the number of items in the collection.
        /// If the collection is empty returns 0.
        /// </summary>
        /// <returns>Interger that represents the number of items in the collection.</returns>
        internal int GetNumberOfElements()
        {
            // A null cache after a reset counts as zero items.
            if (_cache != null && ((System.Collections.Generic.Dictionary<Selvivik.TellMeMore.BusinessData.Product.DocumentationType, System.Collections.Generic.Dictionary<string, string>>)_cache).Count > 0)
            {
                return ((System.Collections.Generic.Dictionary<Selvivik.TellMeMore.BusinessData.Product.DocumentationType, System.Collections.Generic.Dictionary<string, string>>)_cache).Count;
           }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the memory size of the object in bytes.
        /// </summary>
        /// <returns>Memory size</returns>
        internal int GetMemorySize()
        {
            return CacheDumpFunctions.GetSizeOf(_cache);
        }

        /// <summary>
        /// Reset the cache.
        /// </summary>
        internal void ResetDefaultProductDocumentationCache()
        {
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Reset drops the reference instead of clearing, so a dictionary a caller
                        // still holds keeps its contents.
                        _cache = null;
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the ResetDefaultProductDocumentationCache method. " + ex.Message, ex);
            }
        }       
    }
}
