/*
 * Offers two interchangeable IUserStateStorage implementations of the same user-state operations,
 * each keyed by a user id and, where needed, an item key. Local builds a new
 * ServiceUserStateStorageAccess for every call and runs it in the same process. Service sends each
 * call through one static ServiceProxy, which all Service instances share and which is rebuilt
 * when it becomes faulted. ServiceProxy forwards to the WCF channel and turns failures into
 * CacheProviderException, and both front classes then wrap failures in SelvivikException. The
 * shared base class only stores the provider name and the settings handed to Initialize.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.UserStateStorage.Service;

namespace Selvivik.TellMeMore.UserStateStorage.Access
{
    #region UserStateProviderBase

    /// <summary>
    /// Base interface implementation class.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
    Justification = "Private field is used !")]
    public class UserStateStorageProviderBase : IProvider
    {
        #region member fields
        /// <summary>
        /// Holds the settings collection handed to Initialize, which GetSetting reads from; it
        /// stays null until Initialize has run.
        /// </summary>
        NameValueCollection _settings;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
              Justification = "Private field is used !")]
        string _nameProvider;
        #endregion

        #region Initialize()

        /// <summary>
        /// Stores the name and the settings reference as given, without copying them, so later
        /// changes to the same NameValueCollection show up through GetSetting; overrides in derived
        /// classes should still call this.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
              Justification = "_nameProvider is used !")]
        public virtual void Initialize(string providerName,
                                      NameValueCollection settings)
        {
            //  Init private variables
            _nameProvider = providerName;
            _nameProvider = providerName;
            _settings = settings;
        }

        /// <summary>
        /// Reads one value from the collection stored by Initialize; NameValueCollection returns
        /// null for a missing name and joins several values for one name with commas, for example
        /// "a,b". Initialize must run first, because _settings is null until then and indexing it
        /// would throw.
        /// </summary>
        protected string GetSetting(string settingName)
        {
            //  Get the setting's value.
            //  Return null if the settings doesn't exist.
            try
            {
                return _settings[settingName];
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
        #endregion
    }

    #endregion

    #region Local

    /// <summary>
    /// Local mode calls the storage service class directly, in the same process, instead of going
    /// through WCF. Every failure reaches the caller as a SelvivikException.
    /// </summary>
    public sealed class Local : UserStateStorageProviderBase, IUserStateStorage
    {
        #region Static Access

        /// <summary>
        /// A new ServiceUserStateStorageAccess is created on every call, so no state is kept in
        /// this class between operations. A constructor failure is wrapped in a SelvivikException,
        /// which the callers below rethrow unchanged.
        /// </summary>
        internal static IServiceUserStateStorageAccess CacheAccessFactory()
        {
            try
            {
                return new ServiceUserStateStorageAccess();
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Error while creating the ServiceAccessFactory", ex);
            }
        }
        #endregion

        #region IUserStateStorage Members
        /// <summary>
        /// The catch clauses run from the most specific to the most general. The SelvivikException
        /// clause must come before the Exception clause so that factory errors are not wrapped a
        /// second time.
        /// </summary>
        bool IUserStateStorage.AddItem(string userId, string key, object value)
        {
            try
            {
                // The factory call and the operation share one try block. A factory failure
                // arrives as a SelvivikException and takes the rethrow clause below, while
                // failures of the operation itself take one of the other clauses.
                return CacheAccessFactory().AddItem(userId, key, value);
            }
            catch (FaultException fex)
            {
                // GetBaseException follows InnerException to the innermost exception. For a
                // FaultException wrapping A, which wraps B, the new SelvivikException gets B as
                // its inner exception; a FaultException with no inner exception is kept as it is.
                throw new SelvivikException("FaultException while running AddInterfaceItem", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                // Unlike the fault path, the CacheProviderException is kept whole as the inner
                // exception, so its own message and chain stay visible to the caller.
                throw new SelvivikException("Error in the Local AddInterfaceItem", cpex);
            }
            catch (SelvivikException)
            {
                // This rethrows with the original stack intact. Errors that are already
                // SelvivikException keep their own message.
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local AddInterfaceItem", ex);
            }
        }

        object IUserStateStorage.GetItem(string userId, string key)
        {
            try
            {
                // Returns whatever the access object returns, which the interface contract allows
                // to be null for an absent item; errors are handled in the same order as in
                // AddItem.
                return CacheAccessFactory().GetItem(userId, key);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running GetInterfaceItem", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local GetInterfaceItem", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local GetInterfaceItem", ex);
            }
        }

        bool IUserStateStorage.ItemExists(string userId, string key)
        {
            try
            {
                // A new access object is built for this single check, so an ItemExists result
                // followed by a GetItem call uses two separate instances.
                return CacheAccessFactory().ItemExists(userId, key);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running InterfaceItemExists", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local InterfaceItemExists", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local InterfaceItemExists", ex);
            }
        }

        bool IUserStateStorage.ReplaceItem(string userId, string key, object value)
        {
            try
            {
                // Same wrapping scheme as AddItem; the boolean result comes straight from the
                // access object's ReplaceItem.
                return CacheAccessFactory().ReplaceItem(userId, key, value);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running ReplaceInterfaceKey", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local ReplaceInterfaceKey", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local ReplaceInterfaceKey", ex);
            }
        }

        bool IUserStateStorage.RemoveItem(string userId, string key)
        {
            try
            {
                // Same wrapping scheme as AddItem; the boolean result comes straight from the
                // access object's RemoveItem.
                return CacheAccessFactory().RemoveItem(userId, key);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running RemoveInterfaceKey", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local RemoveInterfaceKey", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local RemoveInterfaceKey", ex);
            }
        }

        bool IUserStateStorage.RemoveUserItems(string userId)
        {
            try
            {
                // The interface member RemoveUserItems maps onto RemoveUserCache of the access
                // object, while the error messages use the name RemoveUserInterfaceItems.
                return CacheAccessFactory().RemoveUserCache(userId);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running RemoveUserInterfaceItems", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local RemoveUserInterfaceItems", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local RemoveUserInterfaceItems", ex);
            }
        }

        Collection<string> IUserStateStorage.GetUserKeys(string userId)
        {
            try
            {
                // The collection comes straight from the access object and is not copied here, so
                // the caller receives the same instance.
                return CacheAccessFactory().GetUserKeys(userId);
            }
            catch (FaultException fex)
            {
                throw new SelvivikException("FaultException while running GetInterfaceUserKeys", fex.GetBaseException());
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local GetInterfaceUserKeys", cpex);
            }
            catch (SelvivikException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local GetInterfaceUserKeys", ex);
            }
        }
        #endregion
    }

    #endregion

    #region Service mode
    /// <summary>
    /// Sends each call over WCF through the static proxy below. Instances hold no connection of
    /// their own, so every Service object shares one proxy and its channel.
    /// </summary>
    public sealed class Service : UserStateStorageProviderBase, IUserStateStorage, IDisposable
    {
        #region private static service proxy with locking ensure single instance creation.
        /// <summary>
        /// Marked volatile so that the first, unlocked read in ProxyInstance sees the latest proxy
        /// assigned by another thread.
        /// </summary>
        static volatile ServiceProxy _proxy;
        /// <summary>
        /// A single lock object for the whole class, matching the static proxy it guards.
        /// </summary>
        static object _syncRoot = new object();

        [SuppressMessage("Microsoft.Design", "CA1047:DoNotDeclareProtectedMembersInSealedTypes",
            Justification = "Specific Singleton Pattern for this use")]
        protected static ServiceProxy ProxyInstance
        {
            // The outer test skips the lock on the common path where a healthy proxy exists. The
            // inner test repeats it under the lock, so that two threads that both saw a faulted or
            // null proxy build only one replacement.
            get
            {
                // double check locking patter
                if (_proxy == null || _proxy.State == CommunicationState.Faulted)
                {
                    // lock this instance from other thread to ensure the synchronisation
                    lock (_syncRoot)
                    {
                        // instance empty or faulted: create the instance and initiate proxy protocol
                        if (_proxy == null || _proxy.State == CommunicationState.Faulted)
                        {
                            // A faulted proxy is aborted before it is replaced, because Close on a
                            // faulted communication object throws, while Abort tears it down at
                            // once without the closing handshake.
                            if (_proxy != null)
                            {
                                _proxy.Abort();
                            }
                            // The field is assigned only after the constructor has finished, so
                            // threads that read it without the lock see either the old proxy or a
                            // complete new one.
                            _proxy = new ServiceProxy();
                        }
                    }
                }
                // The returned proxy can still fault, or be closed by Dispose on another instance,
                // after this check. The caller then meets an exception from the call, and the next
                // read replaces a faulted proxy.
                return _proxy;
            }
        }
        #endregion

        /// <summary>
        /// Dispose Generic Implementation
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
            Justification = "IDisposable implemented")]
        public void Dispose()
        {
            // Runs the closing logic with disposing set to true, then tells the garbage collector
            // that no finalization is needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// Specific implementation of Dispose
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
            Justification = "IDisposable implemented")]
        public void Dispose(bool disposing)
        {
            // The flag makes a second call on the same instance do nothing. A call on another
            // instance finds _proxy null once it has been cleared and skips the closing step.
            if (!_disposed)
            {
                // The proxy is static, so disposing any one Service instance closes the shared
                // proxy; the next call through any instance creates a new one.
                if (disposing && _proxy != null)
                {
                    // Close ends the session normally, and the Dispose that follows runs
                    // ServiceProxy's own closing logic, which aborts instead if the proxy is
                    // faulted by then.
                    _proxy.Close();
                    _proxy.Dispose();
                    // Clearing the field makes the next ProxyInstance read build a fresh proxy, so
                    // a Service used after another was disposed keeps working.
                    _proxy = null;
                }
            }
            // Set outside the check; because the flag only ever turns true, the effect is the same
            // as setting it inside.
            _disposed = true;
        }


        #region IUserStateStorage Members

        bool IUserStateStorage.AddItem(string userId, string key, object value)
        {
            try
            {
                // ProxyInstance is read inside the try, so an exception raised while creating the
                // proxy is wrapped by the Exception clause. Failures of the call itself arrive
                // from ServiceProxy as CacheProviderException and take the first clause.
                return ProxyInstance.AddItem(userId, key, value);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Service access of AddInterfaceItem.", cpex);
            }
            catch (Exception ex)
            {
                // This class has no separate rethrow clause for SelvivikException, so any such
                // exception reaching here is wrapped once more in a new one.
                throw new SelvivikException("Unexpected Exception in the Service part of the AddInterfaceItem.", ex);
            }
        }

        object IUserStateStorage.GetItem(string userId, string key)
        {
            try
            {
                // Returns the value as it came back from the proxy, null included, and wraps
                // errors the same way as AddItem.
                return ProxyInstance.GetItem(userId, key);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Service access of GetInterfaceItem.", cpex);
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected Exception in the Service part of the GetInterfaceItem.", ex);
            }
        }

        bool IUserStateStorage.ItemExists(string userId, string key)
        {
            try
            {
                // Same wrapping scheme as AddItem; a faulted proxy left behind by a failure is
                // replaced on the next call through ProxyInstance.
                return ProxyInstance.ItemExists(userId, key);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Service access of InterfaceItemExists.", cpex);
            }
            catch (Exception ex)
            {
                throw new SelvivikException(
                    "Unexpected Exception in the Service part of the InterfaceItemExists.", ex);
            }
        }

        bool IUserStateStorage.ReplaceItem(string userId, string key, object value)
        {
            try
            {
                // Same wrapping scheme as AddItem; the boolean result is what the service returned
                // for the replacement.
                return ProxyInstance.ReplaceItem(userId, key, value);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Service access of ReplaceInterfaceKey.", cpex);
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected Exception in the Service part of the ReplaceInterfaceKey.", ex);
            }
        }

        bool IUserStateStorage.RemoveItem(string userId, string key)
        {
            try
            {
                // Same wrapping scheme as AddItem; the boolean result is what the service returned
                // for the removal.
                return ProxyInstance.RemoveItem(userId, key);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Service access of RemoveInterfaceKey.", cpex);
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected Exception in the Service part of the RemoveInterfaceKey.", ex);
            }
        }

        bool IUserStateStorage.RemoveUserItems(string userId)
        {
            try
            {
                // The interface member RemoveUserItems maps onto the proxy's RemoveUserCache.
                return ProxyInstance.RemoveUserCache(userId);
            }
            catch (CacheProviderException cpex)
            {
                // Unlike the other Service methods, this one passes cpex.GetBaseException(), so
                // the CacheProviderException layer and its message are dropped. For example, a
                // CacheProviderException wrapping a TimeoutException with no inner exception
                // yields the TimeoutException as the inner exception here.
                throw new SelvivikException("FaultException while running RemoveUserInterfaceItems", cpex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Service RemoveUserInterfaceItems", ex);
            }
        }

        Collection<string> IUserStateStorage.GetUserKeys(string userId)
        {
            try
            {
                // The collection comes straight from the proxy reply; callers should allow for
                // null, as the interface contract states.
                return ProxyInstance.GetUserKeys(userId);
            }
            catch (CacheProviderException cpex)
            {
                throw new SelvivikException("Error in the Local GetInterfaceUserKeys", cpex);
            }
            catch (Exception ex)
            {
                throw new SelvivikException("Unexpected exception in the Local GetInterfaceUserKeys", ex);
            }
        }
        #endregion
    }
    #endregion

    #region ServiceProxy

    /// <summary>
    /// A WCF client for IServiceUserStateStorageAccess. Each operation forwards to Channel and
    /// turns any failure into a CacheProviderException, which the Service class then wraps in
    /// SelvivikException. Instances are normally created only by Service.ProxyInstance.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
    Justification = "Private field is used !")]
    [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
    Justification = "Private field is used !")]
    public class ServiceProxy : ClientBase<IServiceUserStateStorageAccess>,
        IServiceUserStateStorageAccess, IDisposable
    {
        public bool AddItem(string userId, string key, object value)
        {
            try
            {
                // Channel is the ClientBase channel for the contract; calling through it opens the
                // proxy if it is still in the Created state.
                return Channel.AddItem(userId, key, value);
            }
            catch (FaultException fex)
            {
                // The fault path keeps only the innermost exception as inner and does not put the
                // user id or key into the message.
                throw new CacheProviderException(
                    "FaultException while running AddInterfaceItem in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                // Other failures are wrapped with their context. For user "u1" and key "k1" the
                // message reads "Unexpected exception in AddItem for user u1 and key k1. "
                // followed by the original message; a null userId or key concatenates as an empty
                // string.
                throw new CacheProviderException(
                "Unexpected exception in AddItem for user " + userId + " and key " + key + ". " + ex.Message, ex);
            }
        }

        public bool ItemExists(string userId, string key)
        {
            try
            {
                // Same conversion as AddItem: faults lose the user context in the message, and
                // other exceptions carry it.
                return Channel.ItemExists(userId, key);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running InterfaceItemExists in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in ItemExists for user " + userId + " and key " + key + ". " + ex.Message, ex);
            }
        }

        public object GetItem(string userId, string key)
        {
            try
            {
                // The returned object is whatever WCF deserialised from the reply, so its runtime
                // type depends on the known types of the contract.
                return Channel.GetItem(userId, key);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running GetInterfaceItem in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in GetItem for user " + userId + " and key " + key + ". " + ex.Message, ex);
            }
        }

        public bool ReplaceItem(string userId, string key, object value)
        {
            try
            {
                // Same conversion as AddItem, with ReplaceItem in the message.
                return Channel.ReplaceItem(userId, key, value);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running ReplaceInterfaceKey in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in ReplaceItem for user " + userId + " and key " + key + ". " + ex.Message, ex);
            }
        }

        public bool RemoveItem(string userId, string key)
        {
            try
            {
                // Same conversion as AddItem, with RemoveItem in the message.
                return Channel.RemoveItem(userId, key);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running RemoveInterfaceItem in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in RemoveItem for user " + userId + " and key " + key + ". " + ex.Message, ex);
            }
        }

        public bool RemoveUserCache(string userId)
        {
            try
            {
                // Only the user id goes into the message for this user-wide operation, since no
                // key is involved.
                return Channel.RemoveUserCache(userId);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running RemoveInterfaceUserCache in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in RemoveUserCache for user " + userId + ". " + ex.Message, ex);
            }
        }

        public Collection<string> GetUserKeys(string userId)
        {
            try
            {
                // Returns the deserialised collection as received; it may be null, as the
                // interface contract states.
                return Channel.GetUserKeys(userId);
            }
            catch (FaultException fex)
            {
                throw new CacheProviderException(
                    "FaultException while running RemoveInterfaceUserCache in Service Mode",
                    fex.GetBaseException());
            }
            catch (Exception ex)
            {
                throw new CacheProviderException(
                "Unexpected exception in GetUserKeys for user " + userId + ". " + ex.Message, ex);
            }
        }

        #region IDisposable Membres

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ServiceProxy() : base() { }
        /// <summary>
        /// Takes the name of an endpoint configuration from the client configuration; ProxyInstance
        /// uses only the parameterless constructor.
        /// </summary>
        public ServiceProxy(string configurationName) : base(configurationName) { }


        /// <summary>
        /// Dispose services / resources generic implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
            Justification = "IDisposable implemented")]
        public void Dispose() 
        {
            // Runs the closing logic with disposing set to true, then suppresses finalization for
            // this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Specific Implementation of Dispose(Boolean)
        /// <summary>
        /// Ensure dispose is called only once.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
            Justification = "Private field is used !")]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
            Justification = "Private field is used !")]
        private bool _disposed;

        /// <summary>
        /// Dispose services / resources specific implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
            Justification = "IDisposable implemented")]
        protected void Dispose(bool disposing) 
        {
            // Closes the channel, or aborts it if it is faulted.
            if (disposing)
            {
                // Close on a faulted proxy throws, so a faulted one is aborted instead; both leave
                // the proxy unusable afterwards.
                if (State == CommunicationState.Faulted)
                    Abort();
                else
                    Close();
            }
            _disposed = disposing;
            // The flag ends up true whatever disposing was, and it is not checked before closing,
            // so a second Dispose runs Close or Abort again.
            _disposed = true;
        }

        #endregion                  
        #endregion
    }

    #endregion
}
