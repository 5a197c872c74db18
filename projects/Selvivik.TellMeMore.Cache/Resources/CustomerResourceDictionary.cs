using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// Resources of one language in cache, by customer name.
    /// </summary>
    [Serializable]
    public class CustomerResourceDictionary : Dictionary<string, ResourceDictionary>
    {
        private DateTime _lastAccess;

        /// <summary>
        /// Creates the dictionary with the resources of its first customer.
        /// </summary>
        public CustomerResourceDictionary(string customerName, ResourceDictionary resources)
        {
            this.Add(customerName, resources);
            _lastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

        protected CustomerResourceDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets or sets the date and time of the last read of a resource of this language.
        /// </summary>
        public DateTime LastAccess
        {
            get { return _lastAccess; }
            set { _lastAccess = value; }
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
