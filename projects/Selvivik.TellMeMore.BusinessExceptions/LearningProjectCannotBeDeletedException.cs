/*
 * Exception for a learning project that cannot be deleted. Each public constructor hands the id,
 * plus an optional message and inner exception, straight to ObjectCannotBeDeletedException. The
 * protected constructor serves deserialization of this [Serializable] type.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class LearningProjectCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public LearningProjectCannotBeDeletedException(A.SelvivikId learningProjectId) : base(learningProjectId) { }
        public LearningProjectCannotBeDeletedException(A.SelvivikId learningProjectId, String message) : base(learningProjectId, message) { }
        public LearningProjectCannotBeDeletedException(A.SelvivikId learningProjectId, String message, Exception innerException) : base(learningProjectId, message, innerException) { }
        protected LearningProjectCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "LearningProject"; } }
    }
}
