/*
 * Exception for a pupil that cannot be deleted. Each public constructor hands the id, message and
 * inner exception to ObjectCannotBeDeletedException, and the protected constructor serves
 * deserialization.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class PupilCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public PupilCannotBeDeletedException(A.SelvivikId pupilId) : base(pupilId) { }
        public PupilCannotBeDeletedException(A.SelvivikId pupilId, String message) : base(pupilId, message) { }
        public PupilCannotBeDeletedException(A.SelvivikId pupilId, String message, Exception innerException) : base(pupilId, message, innerException) { }
        protected PupilCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "Pupil"; } }
    }
}
