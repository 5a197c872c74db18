namespace Selvivik.Web
{
    /// <summary>
    /// Provides proxy methods to StateStorage.
    /// </summary>
    public static class StateStorageProxy
    {
        /// <summary>
        /// Gets configured StateStorage.
        /// </summary>
        /// <returns>An instance of StateStorage.</returns>
        public static IStateStorage GetStateStorage()
        {
            // Each call returns a new client. The client keeps no state of its own and delegates
            // every call to the static storage manager.
            return new UserStateStorageClient();
        }
    }
}
