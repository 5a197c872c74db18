namespace Selvivik.Web
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides members that is implemented by all categories of hierarchy-unawared state storages that store objects in generic format.
    /// </summary>
    public interface IDataDepository<TKey, TValue> : IDataDepository
    {
        /// <summary>
        /// Gets the source of the state storage.
        /// </summary>
        new IDataCacheCollection<TKey, TValue> DataCache { get; }

        /// <summary>
        /// Gets a value that identifies the current element in the state storage.
        /// </summary>
        new TKey CurrentKey { get; }

        /// <summary>
        /// Gets a value that identifies the current value in the state storage.
        /// </summary>
        new TValue CurrentValue { get; }

        /// <summary>
        /// Gets or sets the comparer used to evaluate the state storage.
        /// </summary>
        IEqualityComparer<TKey> CacheContentComparer { get; set; }
    }
}
