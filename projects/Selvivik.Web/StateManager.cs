namespace Selvivik.Web
{
    using System;

    /// <summary>
    /// A custom rich-function hierarchy-unawared state manager.
    /// </summary>
    [Serializable]
    public class StateManager : DataDepository<string, ObjectStateCollection>, IStateManager
    {
        #region Static fields

        /// <summary>
        /// The key of the page identifier item passed via URL parameter.
        /// </summary>
        public const string PageUrlParameterPageId = "pid";

        /// <summary>
        /// The key of the page identifier item written into hidden field.
        /// </summary>
        public const string PageIdHiddenFieldName = "__hdnPageId";

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the StateManager class with the specified collection of page states.
        /// </summary>
        /// <param name="cache">Collection that stores page states.</param>
        public StateManager(IDataCacheCollection<string, ObjectStateCollection> cache)
            : base()
        { DataCache = cache; }

        #endregion

        #region IStateManager Members

        public void AddObjectState(string objectId, ObjectStateCollection objectState)
        {
            // The indexer replaces any state already stored under this identifier, so adding the
            // same identifier twice keeps only the last collection.
            DataCache[objectId] = objectState;
        }

        /// <summary>
        /// Returns false when the identifier was never stored.
        /// </summary>
        public bool RemoveObjectState(string objectId)
        {
            return DataCache.Remove(objectId);
        }

        public ObjectStateCollection GetObjectState(string objectId)
        {
            ObjectStateCollection value;
            // A missing identifier is not an error here. An empty collection is created and
            // stored, so later calls return the same instance and changes to it stay in the cache.
            if (DataCache.TryGetValue(objectId, out value))
            {
                return value;
            }

            value = new ObjectStateCollection();
            DataCache[objectId] = value;
            return value;
        }

        public bool ContainsObjectState(string objectId)
        {
            return DataCache.ContainsKey(objectId);
        }

        #endregion
    }
}
