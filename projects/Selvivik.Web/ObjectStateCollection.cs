namespace Selvivik.Web
{
    using System;

    /// <summary>
    /// A custom object state data cache.
    /// </summary>
    [Serializable]
    public class ObjectStateCollection : DataCacheCollection<string, object>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the ObjectStateCollection class that is empty and has the default initial capacity.
        /// </summary>
        public ObjectStateCollection()
            : base()
        { }

        #endregion
    }
}
