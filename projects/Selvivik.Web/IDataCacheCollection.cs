namespace Selvivik.Web
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provides methods to manipulate objects stored as name/value pair.
    /// </summary>
    public interface IDataCacheCollection : IEnumerable
    {
        /// <summary>
        /// Gets or sets a value associated with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the Data Cache.</param>
        /// <returns>An object that is the value associated with the specified key.</returns>
        object this[object key] { get; set; }

        /// <summary>
        /// Gets the number of key/value pairs in this object.
        /// </summary>
        /// <returns>The number of key/value pairs in this object.</returns>
        int Count { get; }

        /// <summary>
        /// Gets value that indicates an empty value to return when value is null.
        /// </summary>
        object EmptyValue { get; }

        /// <summary>
        /// Determines whether this collection contains the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <returns>true if the item exists; otherwise, false.</returns>
        bool ContainsKey(object key);

        /// <summary>
        /// Gets the item associated with the specified key. This method does not throw an exception if the specified key is not found; it instead returns a Boolean value that states whether the specified key was found.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <param name="value">When this method returns, if key is found, value contains the value; otherwise, value contains the default value for the type of the value parameter.</param>
        /// <returns>true if the key was found in the collection; otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        bool TryGetValue(object key, out object value);

        /// <summary>
        /// Removes the item with the specified key from this collection.
        /// </summary>
        /// <param name="key">The key to locate in the collection.</param>
        /// <returns>true if the item was successfully removed; otherwise false.</returns>
        bool Remove(object key);

        /// <summary>
        /// Clears all contents from this collection.
        /// </summary>
        void Clear();

        /// <summary>
        /// Occurs before an object is read from the collection.
        /// </summary>
        event EventHandler<DataCacheEventArgs> ItemReading;

        /// <summary>
        /// Occurs after an object was saved into the collection.
        /// </summary>
        event EventHandler<DataCacheEventArgs> ItemSaved;

        /// <summary>
        /// Occurs after an object was removed from the collection.
        /// </summary>
        event EventHandler<DataCacheEventArgs> ItemRemoved;

        /// <summary>
        /// Occurs after all of objects in the collection are cleared.
        /// </summary>
        event EventHandler<DataCacheEventArgs> Cleared;
    }
}
