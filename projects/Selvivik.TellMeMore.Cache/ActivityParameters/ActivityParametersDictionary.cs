/*
 * Maps working session ids to cached ActivityParameters and adds the sweep bookkeeping that
 * ActivityParametersContent reads and writes: when the last cleanup ran and whether one is in
 * progress. LastCleanUp starts at creation time, so the first sweep falls due one check interval
 * after the cache is built.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.Cache.ActivityParameters
{
    /// <summary>
    /// Implementation of the demand dictionary
    /// </summary>
    [Serializable]
    public class ActivityParametersDictionary : Dictionary<string, ActivityParameters>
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

        internal ActivityParametersDictionary()
        {
            _lastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

        //inherited constructor...
        protected ActivityParametersDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base dictionary contents are serialized. LastCleanUp and ProcessingCleanUp
            // are not written, so they come back as their default values after deserialization.
            base.GetObjectData(info, context);
        }
    }
}
