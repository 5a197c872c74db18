/*
 * Serializable dictionary of CustomerResourceDictionary values keyed by string. It also keeps two
 * clean-up values: a timestamp of the last clean-up and a flag for whether one is in progress;
 * both are internal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// Resources in cache, by language, with the clean up state.
    /// </summary>
    [Serializable]
    public class LanguageResourceDictionary : Dictionary<string, CustomerResourceDictionary>
    {
        private DateTime _lastCleanUp;
        private bool _processingCleanUp;

        internal DateTime LastCleanUp
        {
            get { return _lastCleanUp; }
            set { _lastCleanUp = value; }
        }

        internal bool ProcessingCleanUp
        {
            get { return _processingCleanUp; }
            set { _processingCleanUp = value; }
        }

        internal LanguageResourceDictionary()
        {
            // A new dictionary counts as just cleaned, taking the current UTC instant from
            // TzDateTime; ProcessingCleanUp starts false.
            _lastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

        /// <summary>
        /// Only the entries pass through this constructor and GetObjectData, so a deserialized
        /// instance has LastCleanUp at DateTime.MinValue and ProcessingCleanUp false.
        /// </summary>
        protected LanguageResourceDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
