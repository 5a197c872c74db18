namespace Selvivik.TellMeMore.Cache
{
  

    /// <summary>
    /// Defines the cache location.
    /// </summary>
    public enum CacheLocation
    {
        /// <summary>
        /// The cache is a copy of the repository limited to the client application
        /// </summary>
        Local,
        /// <summary>
        /// The cache is accessed by the client application through its TMM Cache interface and through the network. It can be located anywhere.
        /// </summary>
        Distant
    }




    /// <summary>
    /// Defines the behavior of the cache system in terms of data lifecycle
    /// </summary>
    public enum LifecycleMode
    {
        /// <summary>
        /// Data never expires
        /// </summary>
        NoExpiration,
        /// <summary>
        /// Data has a time restricted lifecycle
        /// </summary>
        TimeExpiration
    }
}
