/*
 * Exception for an invalid pupil id. The public constructors forward the id, message and inner
 * exception to InvalidSelvivikIdException, and the protected constructor serves deserialization.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidPupilIdException : InvalidSelvivikIdException
    {
        public InvalidPupilIdException(A.SelvivikId pupilId) : base(pupilId)
        { }

        public InvalidPupilIdException(A.SelvivikId pupilId, String message) : base(pupilId, message)
        { }

        public InvalidPupilIdException(A.SelvivikId pupilId, String message, Exception innerException)
            : base(pupilId, message, innerException)
        { }

        protected InvalidPupilIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member that differs between the invalid-id exceptions.
        /// </summary>
        protected override String IdDescription
        {
            get { return "Pupil"; }
        }
    }
}
