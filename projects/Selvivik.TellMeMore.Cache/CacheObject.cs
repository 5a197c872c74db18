/*
 * Pairs an arbitrary cached value with the UTC time it was last accessed, stamping that time when
 * the object is created.
 */
using System;

namespace Selvivik.TellMeMore.Cache
{
    /// <summary>
    /// This class in a simple class to put any object in cache.
    /// </summary>
    public class CacheObject
    {
        private DateTime _lastAccess;
        private object _obj;

        /// <summary>
        /// Gets or Sets the last access done to this object.
        /// </summary>
        public DateTime LastAccess
        {
            get { return _lastAccess; }
            set { _lastAccess = value; }
        }

        /// <summary>
        /// Gets or Sets the object value saved in cache.
        /// </summary>
        public object Value
        {
            get { return _obj; }
            set { _obj = value; }
        }

        public CacheObject()
        {
            _lastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            // The parameterless constructor stores a fresh placeholder object rather than null, so
            // Value is non-null until a caller assigns one.
            _obj = new object();
        }

        public CacheObject(object value)
        {
            _lastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            _obj = value;
        }
    }
}
