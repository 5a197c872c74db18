/*
 * Exception for an administrative group that cannot be deleted. Each public constructor hands the
 * id, plus an optional message and inner exception, straight to ObjectCannotBeDeletedException.
 * The protected constructor rebuilds this [Serializable] exception from SerializationInfo during
 * deserialization.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class AdministrativeGroupCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public AdministrativeGroupCannotBeDeletedException(A.SelvivikId administrativeGroupId) : base(administrativeGroupId) { }
        public AdministrativeGroupCannotBeDeletedException(A.SelvivikId administrativeGroupId, String message) : base(administrativeGroupId, message) { }
        public AdministrativeGroupCannotBeDeletedException(A.SelvivikId administrativeGroupId, String message, Exception innerException) : base(administrativeGroupId, message, innerException) { }
        protected AdministrativeGroupCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "AdministrativeGroup"; } }
    }
}
