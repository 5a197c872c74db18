using System;

namespace Selvivik.TellMeMore.BusinessProcesses
{
    /// <summary>
    /// Names the cache entry, its key format and its duration for the result of a business process
    /// method. Plain marker: the aspect weaver that acted on it is not part of the build, so the method
    /// runs as written and its result is not cached.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CacheAttribute : Attribute
    {
        private readonly string _name;

        public CacheAttribute(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets or sets the format of the cache key, built from the method arguments.
        /// </summary>
        public string CacheKey { get; set; }

        /// <summary>
        /// Gets or sets how long the result is kept, in seconds.
        /// </summary>
        public int Duration { get; set; }
    }
}
