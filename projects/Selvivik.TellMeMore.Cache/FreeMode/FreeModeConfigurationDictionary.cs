/*
 * Serializable dictionary of FreeModeConfiguration values keyed by string; only code in this
 * assembly can create one, through the internal constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.Cache.FreeMode
{
    /// <summary>
    /// Free mode configurations in cache, by product id.
    /// </summary>
    [Serializable]
    public class FreeModeConfigurationDictionary : Dictionary<string, FreeModeConfiguration>
    {
        internal FreeModeConfigurationDictionary()
        {
        }

        //inherited constructor...
        protected FreeModeConfigurationDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Delegates to Dictionary serialization unchanged. The LinkDemand requires the immediate
        /// caller to hold SerializationFormatter permission, and the protected constructor above
        /// reads the same data back.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
