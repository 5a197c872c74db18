using System;
using System.Collections.ObjectModel; 
using System.ServiceModel;

using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.UserStateStorage.Exceptions;

namespace Selvivik.TellMeMore.UserStateStorage.Service
{
    /// <summary>
    /// This service stores serializable objects for each user.
    /// Each object is accessed through the user identifier and a key.
    /// </summary>
    [ServiceContract(Namespace = "http://contract.example/10/0/UserStateStorage")]
    public interface IServiceUserStateStorageAccess
    {        
        /// <summary>
        /// Adds an object (serializable) for a user, the object will thus have to be retrieved through the GetItem method.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <param name="value">Value to store.</param>
        /// <returns>True in case of success.</returns>
        [OperationContract]
        [NetDataContractFormatAttribute]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Boolean AddItem(String userId, String key, object value);

        /// <summary>
        /// Replaces an item at the specified key.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <param name="value">Value to store.</param>
        /// <returns>True in case of success false otherwise.</returns>
        [OperationContract]
        [NetDataContractFormatAttribute]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Boolean ReplaceItem(String userId, String key, object value);


        /// <summary>
        /// Removes an item from the storage.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>True in case of success false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Boolean RemoveItem(String userId, String key);
        
        /// <summary>
        /// Retrieves an saved item.
        ///  </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>The saved object or null in case of error.</returns>
        [OperationContract]
        [NetDataContractFormatAttribute]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Object GetItem(String userId, String key);        

        /// <summary>
        /// Whether an item already exists under a certain key.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="key">Key for the data.</param>
        /// <returns>True in case the key exists false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Boolean ItemExists(String userId, String key);

                
        /// <summary>
        /// Removes an entire user cache.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <returns>True in case of success false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Boolean RemoveUserCache(String userId);


        /// <summary>
        /// Gets all (not null) user cache keys for a user, matching the TellMeMore assumption that
        /// user caches might contain optional keys.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <returns>The collection of the existing key.</returns>
        [OperationContract]
        [FaultContract(typeof(UserStateStorageServiceExceptionDetail))]
        Collection<String> GetUserKeys(String userId);


    }
}
