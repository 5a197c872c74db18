using System;
using System.Collections.Specialized;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.LocalizedStrings
{
    /// <summary>
    /// Ordered dictionary of the cached localized strings (key: localized string id, value:
    /// <see cref="LocalizedStringsDictionary"/>), with its clean up state.
    /// </summary>
    internal class LocalizedStringsContentDictionary : OrderedDictionary
    {
        private DateTime _lastCleanUp;
        private bool _processingCleanUp;

        /// <summary>
        /// Gets or sets the last clean up.
        /// </summary>
        internal DateTime LastCleanUp
        {
            get { return _lastCleanUp; }
            set { _lastCleanUp = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a clean up is running.
        /// </summary>
        internal bool ProcessingCleanUp
        {
            get { return _processingCleanUp; }
            set { _processingCleanUp = value; }
        }

        internal LocalizedStringsContentDictionary()
        {
            _lastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }
    }
}
