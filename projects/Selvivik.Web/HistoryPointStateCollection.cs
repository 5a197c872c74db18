using System.Collections.Generic;
using System;

namespace Selvivik.Web
{
    /// <summary>
    /// Collection for state content in the HistoryPoint
    /// </summary>
    [System.Serializable]
    public class HistoryPointStateCollection : DataCacheCollection<string, ObjectStateCollection>
    {
        // HistoryPointStateCollection methods
        #region Method
        #region Public Method
        /// <summary>
        /// Remove state data with given objectId prefix.
        /// </summary>
        /// <param name="objectId">Empty or null string to remove all.</param>
        /// <returns>Whether any item has been removed.</returns>
        public bool Remove(string objectId)
        {
            #region Value

            string[] CacheKeyList;
            bool AnyItemRemoved;
            #endregion

            // Copy to avoid iterating changed collection since the item will be removed.
            CacheKeyList = new string[DataDictionary.Keys.Count];
            // The keys are copied first because removing entries while enumerating the live key
            // collection would throw.
            DataDictionary.Keys.CopyTo(CacheKeyList, 0);

            AnyItemRemoved = false;
            foreach (string key in CacheKeyList)
            {
                // Matching is by prefix, so "ab" also removes entries under "abc". A null or empty
                // objectId clears everything.
                if (string.IsNullOrEmpty(objectId) || key.StartsWith(objectId, StringComparison.CurrentCulture))
                {
                    // The result is true if at least one removal succeeded.
                    AnyItemRemoved |= base.Remove(key);
                }
            }

            return AnyItemRemoved;
        }
        #endregion
        #endregion
    }
}
