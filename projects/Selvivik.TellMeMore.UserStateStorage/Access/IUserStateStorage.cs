using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.UserStateStorage.Access
{
    /// <summary>
    /// Local Interface Defition
    /// </summary>
    public interface IUserStateStorage
    {
        /// <summary>
        /// Add an interface item/object
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="key">key of the item</param>
        /// <param name="value">item data/value</param>
        /// <returns>true if done</returns>
        bool AddItem(string userId, string key, object value);

        /// <summary>
        /// Retrieve the specified interface item.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="key">item key</param>
        /// <returns>null or the value/object</returns>
        object GetItem(string userId, string key);

        /// <summary>
        /// Check if specified interface item exist.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="key">item key</param>
        /// <returns>true if it exists</returns>
        bool ItemExists(string userId, string key);

        /// <summary>
        /// Replace specifified interface item by new one.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="key">item key</param>
        /// <param name="value">replacing value</param>
        /// <returns>true if done</returns>
        bool ReplaceItem(string userId, string key, object value);

        /// <summary>
        /// Remove an interface item
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="key">item key</param>
        /// <returns>true if done</returns>
        bool RemoveItem(string userId, string key);

        /// <summary>
        /// Remove all interface items for a specifi user.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <returns>true if succeed</returns>
        bool RemoveUserItems(string userId);

        /// <summary>
        /// Return the collection of key for a user.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <returns>null or the collection</returns>
        Collection<string> GetUserKeys(string userId);
    }
}
