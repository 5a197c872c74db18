using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Resources.Types;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// This class represent the LanNumberContent stored in cache.
    /// This is a Singleton.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Used as a Singleton")]
   internal class LanNumberContent
    {
        #region Attributes

        /// <summary>
        /// The Resources of the cache
        /// </summary>
        private LanNumberDictionary _cache;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with cache support.
        /// </summary>
        private LanNumberContent()
        {
            // Starting with an empty dictionary keeps _cache non-null; ResourceIdsCacheBuilt locks
            // it with no null check.
            this._cache = new LanNumberDictionary();
        }

        #endregion

        #region Instance

        /// <summary>
        /// This is the accessor to the instance for a singleton
        /// </summary>

        internal static LanNumberContent Instance
        {
            get
            {
                return Singleton<LanNumberContent>.Instance;
            }
        }

        #endregion
            

        #region Methods

        /// <summary>
        /// A witness for the cache is built or not.
        /// </summary>
        /// <returns><code>true</code> if it is built, <code>false</code> if not.</returns>
        internal bool ResourceIdsCacheBuilt()
        {
            bool result = false;

            try
            {
                lock(_cache)
                {                  
                    // Built means at least one resource id is loaded; loading an empty list leaves
                    // the cache reported as not built.
                    if (_cache.Count > 0)
                    {
                        result = true;
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the ResourceIdsCacheBuilt method for LanNumberContent. " + e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// Replace the elements of the LanNumberContent cache.
        /// </summary>
        /// <param name="collection">the resource elements to add in the cache</param>
        internal bool AddElements(List<ResourceElement> collection)
        {
            bool result = false;
            try
            {                
                // The lock is held on the previous dictionary while the field is swapped to a new
                // one, so later callers lock the new instance.
                lock (_cache)
                {
                    // The whole lookup is replaced by the new list; ids not in collection no
                    // longer resolve.
                    _cache = new LanNumberDictionary(collection);
                    result = true;
                }
                
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the AddElement method for LanNumberContent. " + e.Message, e);
            }
            return result;
        }

        /// <summary>
        /// Get a Element from the LanNumberContent cache.
        /// </summary>
        /// <param name="resourceId">The resource ID to get</param>
        /// <returns>the string in the cache</returns>
        internal string GetElement(int resourceId)
        {
            string localResult = null;

            if (_cache != null)
            {
                try
                {
                     lock (_cache)
                    {
                        // An unknown resource id returns null rather than throwing.
                        _cache.TryGetValue(resourceId, out localResult);
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new CacheException("Error on the GetElement method for the LanNumberContent. " + e.Message, e);
                }
            }

            return localResult;
        }

        #endregion
    }
}
