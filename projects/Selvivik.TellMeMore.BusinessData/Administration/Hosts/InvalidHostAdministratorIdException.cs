/*
 * Reports an invalid host administrator id given to a business method. It reuses
 * InvalidSelvivikIdException to store the id and message, and only adds the fixed kind text
 * returned by IdDescription.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Exception thrown when a HostAdministrator id given to a business method is not valid.
    /// </summary>
    [Serializable]
    public class InvalidHostAdministratorIdException : InvalidSelvivikIdException
    {
        public InvalidHostAdministratorIdException(A.SelvivikId invalidId) : base(invalidId)
        { }

        public InvalidHostAdministratorIdException(A.SelvivikId invalidId, String message) : base(invalidId, message)
        { }

        public InvalidHostAdministratorIdException(A.SelvivikId invalidId, String message, Exception innerException)
            : base(invalidId, message, innerException)
        { }

        protected InvalidHostAdministratorIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Overrides the base's IdDescription with a constant naming which kind of id was invalid;
        /// the class for solution administrator ids differs from this one only here.
        /// </summary>
        protected override String IdDescription
        {
            get { return "HostAdministrator"; }
        }
    }
}
