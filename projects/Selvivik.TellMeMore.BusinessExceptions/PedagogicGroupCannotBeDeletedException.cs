/*
 * Exception for a pedagogic group that cannot be deleted. Each public constructor hands the id,
 * plus an optional message and inner exception, straight to ObjectCannotBeDeletedException. The
 * protected constructor serves deserialization of this [Serializable] type.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class PedagogicGroupCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public PedagogicGroupCannotBeDeletedException(A.SelvivikId pedagogicGroupId) : base(pedagogicGroupId) { }
        public PedagogicGroupCannotBeDeletedException(A.SelvivikId pedagogicGroupId, String message) : base(pedagogicGroupId, message) { }
        public PedagogicGroupCannotBeDeletedException(A.SelvivikId pedagogicGroupId, String message, Exception innerException) : base(pedagogicGroupId, message, innerException) { }
        protected PedagogicGroupCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "PedagogicGroup"; } }
    }
}
