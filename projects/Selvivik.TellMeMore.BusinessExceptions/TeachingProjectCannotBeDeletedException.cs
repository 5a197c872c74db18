/*
 * Exception for a teaching project that cannot be deleted. Each public constructor hands the id,
 * plus an optional message and inner exception, straight to ObjectCannotBeDeletedException. The
 * protected constructor serves deserialization of this [Serializable] type.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class TeachingProjectCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public TeachingProjectCannotBeDeletedException(A.SelvivikId teachingProjectId) : base(teachingProjectId) { }
        public TeachingProjectCannotBeDeletedException(A.SelvivikId teachingProjectId, String message) : base(teachingProjectId, message) { }
        public TeachingProjectCannotBeDeletedException(A.SelvivikId teachingProjectId, String message, Exception innerException) : base(teachingProjectId, message, innerException) { }
        protected TeachingProjectCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "TeachingProject"; } }
    }
}
