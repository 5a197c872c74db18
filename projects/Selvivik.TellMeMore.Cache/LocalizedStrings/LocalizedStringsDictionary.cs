using System;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Cache.LocalizedStrings
{
    /// <summary>
    /// Part of the LocalizedStringsContent, this dictionary have the content cached.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
    internal class LocalizedStringsDictionary
    {
        /// <summary>
        /// LastAccess is the only value CleanByExpiration uses to decide removal.
        /// </summary>
        private DateTime _lastAccess;
        private LanguagesCollection _elements;

        /// <summary>
        /// Gets the elements.
        /// </summary>
        /// <value>The elements.</value>
        internal LanguagesCollection Elements
        {
            get { return _elements; }
        }

        /// <summary>
        /// Gets or sets the last access.
        /// </summary>
        /// <value>The last access.</value>
        internal DateTime LastAccess
        {
            get { return _lastAccess; }
            set { _lastAccess = value; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="LocalizedStringsDictionary"/> class from being created.
        /// </summary>
        private LocalizedStringsDictionary()
        {
            // Both constructors set LastAccess to now, so a new entry gets a full expiration
            // interval before it can be removed.
            _lastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            _elements = new LanguagesCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedStringsDictionary"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        internal LocalizedStringsDictionary(LanguagesCollection value)
        {
            _lastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            // The collection is kept by reference, and GetElement reads it outside the cache lock.
            _elements = value;
        }
    }
}
