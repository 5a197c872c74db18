using System;
using System.Collections.Specialized;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Ordered dictionary of the cached content objects of one content type (key: content id,
    /// value: <see cref="CacheObject"/>), kept in access order, with its clean up state.
    /// </summary>
    internal class OrderedContentDictionary : OrderedDictionary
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

        internal OrderedContentDictionary()
        {
            _lastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }
    }
}
