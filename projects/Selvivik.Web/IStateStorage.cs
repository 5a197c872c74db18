namespace Selvivik.Web
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Provides methods to write objects into persistent storage.
    /// </summary>
    public interface IStateStorage
    {
        /// <summary>
        /// Reads a data from specified key.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        /// <returns>An object that represents a data from specified key; null, if the key was not found.</returns>
        object GetData(string primaryKey, string subkey);

        /// <summary>
        /// Save an association between given primary key, subkey and value to the database. If the primary key and subkey association exist in the data store, this method updates the association. If they do not exist, the association is added, then the data is saved to the database.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        /// <param name="value">The user state value.</param>
        void SetData(string primaryKey, string subkey, object value);

        /// <summary>
        /// Delete object association from the data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        void Remove(string primaryKey, string subkey);

        /// <summary>
        /// Delete all objects association related with specified user identifier from the data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        void Clear(string primaryKey);

        /// <summary>
        /// Returns an array of strings describing all subkeys associated with primary key that exists in this data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <returns>An array of strings describing all subkeys associated with primary key that exists in this data store.</returns>
        Collection<string> GetAllSubkey(string primaryKey);
    }
}
