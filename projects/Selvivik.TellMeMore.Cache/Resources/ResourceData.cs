using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Resources.Types;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Resources
{
  /// <summary>
  /// ResourceData Class;
  /// </summary>
    public static class ResourceData
      {     
        /// <summary>
        /// This method checks if the resource is in cache
        /// </summary>
        /// <param name="language">Language of the resource.</param>
        /// <param name="customerName">CustomerName of the resource.</param>
        /// <param name="resourceName">Unique name of the resource.</param>
        /// <returns>Returns a boolean that specifies if the Resource already exists in the system</returns>
        public static bool ResourceExists(string language, string customerName, string resourceName)
          {
            // Every wrapper in this class rethrows a CacheException unchanged and wraps any other
            // exception in one, so callers only ever see CacheException.
            try
              {
                return ResourceContent.Instance.ResourceExists(language, customerName, resourceName);
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                // The original exception is kept as the inner exception, so the underlying cause
                // stays available in logs.
                throw new CacheException("Error while checking whether the resource is existed.", ex);
              }
          }

        /// <summary>
        /// Adds of a resource
        /// </summary>
        /// <param name="customerName">customerName of the elements to be added.</param>
        /// <param name="collection">Resources to add.</param>
        public static void AddResources(string customerName, ResourceElementCollection collection)
          {
            try
              {
                ResourceContent.Instance.AddElements(customerName, collection);
              }              
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                // The collection may be null here, since the failure can come from a null
                // argument; its language is only read when it exists, so building the message
                // cannot throw again.
                if (collection != null)
                  {
                    throw new CacheException("Error while adding the resource for language " + collection.Language + " and customer " + customerName, ex);
                  }
                else
                  {
                    throw new CacheException("Error while adding the resource for customer " + customerName, ex);
                  }
              }
          }

        /// <summary>
        /// Gets one resource.
        /// </summary>
        /// <param name="languageId">ID of the resource's language.</param>
        /// <param name="customerName">customerName of the resource.</param>
        /// <param name="resourceName">Unique name of the resource.</param>
        /// <returns>Resource for the specified language.</returns>
        public static string GetResource(string languageId, string customerName, string resourceName)
          {
            string outResource = null;
            try
              {
                outResource = ResourceContent.Instance.GetElement(languageId, customerName, resourceName);
                // Empty and missing texts are both reported as null, so callers only need a single
                // null check to fall back to another language.
                if (string.IsNullOrEmpty(outResource))
                  {
                    outResource = null;
                  }
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while getting the resource " + resourceName + " for language " + languageId + " and customerName " + customerName, ex);
              }

            return outResource;
          }

        /// <summary>
        /// Gets the resource Name.
        /// </summary>
        /// <param name="resourceId">Id that specifies the resource name</param>
        /// <returns>Returns a the resource name with a given id.</returns>
        public static string GetResourceName(int resourceId)
          {
            string resourceName = null;
            try
              {
                // A resource id with no entry returns whatever LanNumberContent gives back; no
                // exception is raised here for a missing id.
                resourceName = LanNumberContent.Instance.GetElement(resourceId);
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while getting the resource from resourceId " + resourceId.ToString(CultureInfo.InvariantCulture), ex);
              }
            return resourceName;
          }

        /// <summary>
        /// Adds the collection of fallback languages.
        /// </summary>
        /// <param name="languages">languages to add.</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        public static void AddFallbackLanguages(Dictionary<string, Collection<string>> languages)
          {
            try
              {
                FallbackLanguageContent.Instance.AddElements(languages);
              }
              
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while adding the fallback languages.", ex);
              }
          }

        /// <summary>
        /// Gets the fallback language for the specified languageId.
        /// </summary>
        /// <param name="languageId">ID of the language which the fallback language is asked.</param>
        /// <returns>Returns a Collection of Fallback languages.</returns>
        public static Collection<string> GetFallbackLanguage(string languageId)
          {
            Collection<string> returnValue = null;
            try
              {
                returnValue = FallbackLanguageContent.Instance.GetElement(languageId);
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while getting the fallback languages for language " + languageId, ex);
              }
            return returnValue;
          }

        /// <summary>
        /// Gets the whole fallback languages list. 
        /// </summary>
        /// <returns>Returns a dictionary of all the fallback languages of all the languages in the cache.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use generic types")]
        public static Dictionary<string, Collection<string>> GetFallbackLanguages()
          {
            try
              {
                return FallbackLanguageContent.Instance.GetElements();
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while getting the fallback languages", ex);
              }
          }

        /// <summary>
        /// This method checks if the cache contains at least one resource
        /// </summary>
        /// <param name="language">Language of the resource</param>
        /// <param name="customerName">customerName</param>
        /// <returns>Returns a boolean that specifies if at least one Resource exists in the cache</returns>
        public static bool ResourceCacheBuilt(string language, string customerName)
          {
            try
              {
                return ResourceContent.Instance.ResourceCacheBuilt(language, customerName);
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while checking whether the resource Cache is built.", ex);
              }
          }


        /// <summary>
        /// This method checks if the fallback language cache was built
        /// </summary>
        /// <returns>Returns a boolean that specifies if the fallback language cache was built or not.</returns>
        public static bool FallbackLanguageCacheBuilt()
          {
            try
              {
                // Only the outcome of the check is passed through; nothing is built or loaded by
                // this call.
                return FallbackLanguageContent.Instance.FallBackLanguageCacheBuilt();
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while checking whether the Language Fallback Cache is built.", ex);
              }
          }

        /// <summary>
        /// Adds the collection of resource ids.
        /// </summary>
        /// <param name="collection">Resources ids to add.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design choice for the cache to use List only with a Deserialize Class")]
        public static void AddResourceIds(List<ResourceElement> collection)
          {
            try
              {
                LanNumberContent.Instance.AddElements(collection);
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while adding the Resource Ids Cache", ex);
              }
          }


        /// <summary>
        /// Checks whether the resource ids cache is built.
        /// </summary>
        /// <returns>Returns true if there are at least one resource id in cache.</returns>
        public static bool ResourceIdsCacheBuilt()
          {
            try
              {
                return LanNumberContent.Instance.ResourceIdsCacheBuilt();
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                // This message names the fallback language cache although the check is on the
                // resource ids cache.
                throw new CacheException("Error while checking whether the Language Fallback Cache is built.", ex);
              }
          }

        /// <summary>
        /// Determines if we need to do a clean-up, by comparing the current time
        /// and the last clean-up date.
        /// </summary>
        /// <param name="interval">The expiration of a cache item.</param>
        /// <returns>True if we need to run a CleanUp, false otherwise.</returns>
        public static bool RequiresCleanUp(int interval)
          {
            bool outRequiresCleanUp = false;
            
            try
              {
                // A clean-up that is already running counts as not required, so a second one is
                // not started on top of it.
                if (!ResourceContent.Instance.ProcessingCleanUp())
                  {
                    // The clean-up is due only once the last clean-up time plus the interval in
                    // minutes has passed. For example, with a last clean-up at 10:00 and an
                    // interval of 30, it is due from just after 10:30.
                    if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc, ResourceContent.Instance.LastCleanUp().AddMinutes(interval)) > 0)
                      {
                        outRequiresCleanUp = true;
                      }
                  }                
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Error while asking if the Clean up is necessary.", ex);
              }
            return outRequiresCleanUp;
          }

        /// <summary>
        /// Cleans the cache by the time it can stay in the cache.
        /// </summary>
        /// <param name="interval">The expiration of the cache item.</param>
        public static void CleanByExpiration(int interval)
          {
            try
              {
                // Only the resource cache is cleaned here; the fallback languages and the resource
                // ids are not touched.
                ResourceContent.Instance.CleanByExpiration(interval); 
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                // The inner message is copied into the text as well as kept as the inner
                // exception.
                throw new CacheException("Unexpected error in CleanByExpiration for . " + ex.Message, ex);
              }
          }

        /// <summary>
        /// Resets the Resource Ids and the Resource cache.
        /// This should be done after the cache is updated.
        /// </summary>
        public static void ResetResourceCache()
          {
            try
              {
                ResourceContent.Instance.ResetResourceCache();
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Unexpected error in ResetResourceCache for . " + ex.Message, ex);
              }
          }

        /// <summary>
        /// Resets the fallback language cache.
        /// This should be done after the cache is updated.
        /// </summary>
        public static void ResetFallbackLanguageCache()
          {
            try
              {
                FallbackLanguageContent.Instance.ResetFallbackLanguageCache();
              }
            catch (CacheException)
              {
                throw;
              }
            catch (Exception ex)
              {
                throw new CacheException("Unexpected error in ResetFallbackLanguageCache for . " + ex.Message, ex);
              }
          }
      }
}
