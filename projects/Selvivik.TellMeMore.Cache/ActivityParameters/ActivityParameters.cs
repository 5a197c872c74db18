/*
 * Wraps one working session's Types.ActivityParameters with a last-access timestamp, so that
 * ActivityParametersContent can expire entries that have not been read or kept alive recently. The
 * timestamp starts at construction time in UTC and is later refreshed by GetElement and KeepAlive.
 */
using System;

namespace Selvivik.TellMeMore.Cache.ActivityParameters
{
    /// <summary>
    /// This class is the schema of a Activity Parameters object in cache.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
    public class ActivityParameters
    {
        /// <summary>
        /// Compared in CleanByExpiration against the current UTC time, so every writer must store a
        /// UTC value here.
        /// </summary>
        private DateTime _lastAccess;
        private Types.ActivityParameters _parameters;

        /// <summary>
        /// Gets or Sets the date and time of the last request of this memory pointer.
        /// </summary>
        public DateTime LastAccess
        {
            get { return _lastAccess; }
            set { _lastAccess = value; }
        }

        /// <summary>
        /// Gets or Sets the activity parameters object
        /// </summary>
        public Types.ActivityParameters Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// ActivityParameters constructor
        /// </summary>
        public ActivityParameters(Types.ActivityParameters parameters)
        {
            _parameters = parameters;
            this._lastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }
    }
}
