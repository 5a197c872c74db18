namespace Selvivik.Web
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides methods to manipulate objects generically stored as name/value pair.
    /// </summary>
    public interface IDataCacheCollection<TKey, TValue> : IDataCacheCollection, IEnumerable<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// Gets or sets a value associated with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the Data Cache.</param>
        /// <returns>An object that is the value associated with the specified key.</returns>
        new TValue this[TKey key] { get; set; }

        /// <summary>
        /// Gets value that indicates an empty value to return when value is null.
        /// </summary>
        new TValue EmptyValue { get; }

        /// <summary>
        /// Determines whether this collection contains the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <returns>true if the item exists; otherwise, false.</returns>
        bool ContainsKey(TKey key);

        /// <summary>
        /// Gets the item associated with the specified key. This method does not throw an exception if the specified key is not found; it instead returns a Boolean value that states whether the specified key was found.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <param name="value">When this method returns, if key is found, value contains the value; otherwise, value contains the default value for the type of the value parameter.</param>
        /// <returns>true if the key was found in the collection; otherwise false.</returns>
        bool TryGetValue(TKey key, out TValue value);

        /// <summary>
        /// Removes the item with the specified key from this collection.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <returns>true if the item was successfully removed; otherwise false.</returns>
        bool Remove(TKey key);
    }
}
