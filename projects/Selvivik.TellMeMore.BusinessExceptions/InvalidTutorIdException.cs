/*
 * Exception for an invalid tutor id. The public constructors forward the id, message and inner
 * exception to InvalidSelvivikIdException, and the protected constructor serves deserialization.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidTutorIdException : InvalidSelvivikIdException
    {
        public InvalidTutorIdException(A.SelvivikId tutorId) : base(tutorId)
        { }

        public InvalidTutorIdException(A.SelvivikId tutorId, String message) : base(tutorId, message)
        { }

        public InvalidTutorIdException(A.SelvivikId tutorId, String message, Exception innerException)
            : base(tutorId, message, innerException)
        { }

        protected InvalidTutorIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member that differs between the invalid-id exceptions.
        /// </summary>
        protected override String IdDescription
        {
            get { return "Tutor"; }
        }
    }
}
