/*
 * Reports an invalid solution administrator id given to a business method. Storing the id, the
 * message and the inner exception is left to InvalidSelvivikIdException; this class only supplies
 * its own kind text.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    /// <summary>
    /// Exception thrown when a SolutionAdministrator id given to a business method is not valid.
    /// </summary>
    [Serializable]
    public class InvalidSolutionAdministratorIdException : InvalidSelvivikIdException
    {
        public InvalidSolutionAdministratorIdException(A.SelvivikId invalidId) : base(invalidId)
        { }

        public InvalidSolutionAdministratorIdException(A.SelvivikId invalidId, String message) : base(invalidId, message)
        { }

        public InvalidSolutionAdministratorIdException(A.SelvivikId invalidId, String message, Exception innerException)
            : base(invalidId, message, innerException)
        { }

        protected InvalidSolutionAdministratorIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Overrides the base's IdDescription with a fixed text naming the kind of id; this text is
        /// the only thing separating this class from the host administrator one.
        /// </summary>
        protected override String IdDescription
        {
            get { return "SolutionAdministrator"; }
        }
    }
}
