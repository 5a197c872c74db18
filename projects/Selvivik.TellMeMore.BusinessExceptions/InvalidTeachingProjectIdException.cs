/*
 * Exception for an invalid teaching project id. The public constructors forward the id, an
 * optional message and an optional inner exception unchanged to InvalidSelvivikIdException. The
 * protected constructor serves deserialization of this [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidTeachingProjectIdException : InvalidSelvivikIdException
    {
        public InvalidTeachingProjectIdException(A.SelvivikId teachingProjectId) : base(teachingProjectId)
        { }

        public InvalidTeachingProjectIdException(A.SelvivikId teachingProjectId, String message) : base(teachingProjectId, message)
        { }

        public InvalidTeachingProjectIdException(A.SelvivikId teachingProjectId, String message, Exception innerException)
            : base(teachingProjectId, message, innerException)
        { }

        protected InvalidTeachingProjectIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member added to the base; these invalid-id exceptions differ from one
        /// another only by this label.
        /// </summary>
        protected override String IdDescription
        {
            get { return "TeachingProject"; }
        }
    }
}
