namespace Selvivik.Web
{
    using System.Collections.ObjectModel;
    using global::Selvivik.TellMeMore.UserStateStorage;

    /// <summary>
    /// Provides client methods to write user data to file.
    /// </summary>
    public class UserStateStorageClient : IStateStorage
    {
        #region Implementation of IStateStorage

        /// <summary>
        /// Reads a data from specified key.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        /// <returns>An object that represents a data from specified key; null, if the key was not found.</returns>
        public object GetData(string primaryKey, string subkey)
        {
            // Returns null when the user has no entry under this subkey.
            return UserStateStorageManager.GetObject(primaryKey, subkey);
        }

        /// <summary>
        /// Save an association between given primary key, subkey and value to the database. If the primary key and subkey association exist in the data store, this method updates the association. If they do not exist, the association is added, then the data is saved to the database.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        /// <param name="value">The user state value.</param>
        public void SetData(string primaryKey, string subkey, object value)
        {
            // Writes go straight through to the storage manager, with no buffering in this class.
            // Calling this again with the same user and subkey replaces the stored value.
            UserStateStorageManager.SetObject(primaryKey, subkey, value);
        }

        /// <summary>
        /// Delete object association from the data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <param name="subkey">The state key.</param>
        public void Remove(string primaryKey, string subkey)
        {
            // Deletes only the one subkey for this user. The user's other saved states are left in
            // place.
            UserStateStorageManager.DeleteObject(primaryKey, subkey);
        }

        /// <summary>
        /// Delete all objects association related with specified user identifier from the data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        public void Clear(string primaryKey)
        {
            // Deletes every state saved for this user. This is broader than Remove, so use it only
            // when the whole user cache should be dropped.
            UserStateStorageManager.DeleteUserCache(primaryKey);
        }

        /// <summary>
        /// Returns an array of strings describing all subkeys associated with primary key that exists in this data store.
        /// </summary>
        /// <param name="primaryKey">The user identifier.</param>
        /// <returns>An array of strings describing all subkeys associated with primary key that exists in this data store.</returns>
        public Collection<string> GetAllSubkey(string primaryKey)
        {
            // Lists the subkeys currently saved for the user. Each returned name can be passed to
            // GetData or Remove.
            return UserStateStorageManager.GetUserKeys(primaryKey);
        }

        #endregion
    }
}
