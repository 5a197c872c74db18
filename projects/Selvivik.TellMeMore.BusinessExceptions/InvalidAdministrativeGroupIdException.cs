/*
 * Exception for an invalid administrative group id. Its three public constructors pass the id, an
 * optional message and an optional inner exception unchanged to InvalidSelvivikIdException.
 * Deserialization calls the protected constructor to rebuild this [Serializable] exception.
 */
using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidAdministrativeGroupIdException : InvalidSelvivikIdException
    {
        public InvalidAdministrativeGroupIdException(A.SelvivikId administrativeGroupId) : base(administrativeGroupId)
        { }

        public InvalidAdministrativeGroupIdException(A.SelvivikId administrativeGroupId, String message) : base(administrativeGroupId, message)
        { }

        public InvalidAdministrativeGroupIdException(A.SelvivikId administrativeGroupId, String message, Exception innerException)
            : base(administrativeGroupId, message, innerException)
        { }

        protected InvalidAdministrativeGroupIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// This is the only member added to the base; these invalid-id exceptions differ from one
        /// another only by this label.
        /// </summary>
        protected override String IdDescription
        {
            get { return "AdministrativeGroup"; }
        }
    }
}
