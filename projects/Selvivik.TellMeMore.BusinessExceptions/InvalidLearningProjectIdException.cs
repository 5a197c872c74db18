/*
 * Exception for an invalid learning project id. The public constructors forward the id, an
 * optional message and an optional inner exception unchanged to InvalidSelvivikIdException. The
 * protected constructor serves deserialization of this [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidLearningProjectIdException : InvalidSelvivikIdException
    {
        public InvalidLearningProjectIdException(A.SelvivikId learningProjectId) : base(learningProjectId)
        { }

        public InvalidLearningProjectIdException(A.SelvivikId learningProjectId, String message) : base(learningProjectId, message)
        { }

        public InvalidLearningProjectIdException(A.SelvivikId learningProjectId, String message, Exception innerException)
            : base(learningProjectId, message, innerException)
        { }

        protected InvalidLearningProjectIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member added to the base; these invalid-id exceptions differ from one
        /// another only by this label.
        /// </summary>
        protected override String IdDescription
        {
            get { return "LearningProject"; }
        }
    }
}
