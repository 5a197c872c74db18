/*
 * Exception for an invalid pedagogic group id. The public constructors forward the id, an optional
 * message and an optional inner exception unchanged to InvalidSelvivikIdException. The protected
 * constructor serves deserialization of this [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidPedagogicGroupIdException : InvalidSelvivikIdException
    {
        public InvalidPedagogicGroupIdException(A.SelvivikId pedagogicGroupId) : base(pedagogicGroupId)
        { }

        public InvalidPedagogicGroupIdException(A.SelvivikId pedagogicGroupId, String message) : base(pedagogicGroupId, message)
        { }

        public InvalidPedagogicGroupIdException(A.SelvivikId pedagogicGroupId, String message, Exception innerException)
            : base(pedagogicGroupId, message, innerException)
        { }

        protected InvalidPedagogicGroupIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member that differs between the invalid-id exceptions.
        /// </summary>
        protected override String IdDescription
        {
            get { return "PedagogicGroup"; }
        }
    }
}
