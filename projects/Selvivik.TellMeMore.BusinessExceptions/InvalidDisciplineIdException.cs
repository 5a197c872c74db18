using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Exception thrown when a Discipline id given to a business method is not valid.
    /// </summary>
    [Serializable]
    public class InvalidDisciplineIdException : InvalidSelvivikIdException
    {
        public InvalidDisciplineIdException(A.SelvivikId disciplineId) : base(disciplineId)
        { }

        public InvalidDisciplineIdException(A.SelvivikId disciplineId, String message) : base(disciplineId, message)
        { }

        public InvalidDisciplineIdException(A.SelvivikId disciplineId, String message, Exception innerException)
            : base(disciplineId, message, innerException)
        { }

        protected InvalidDisciplineIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Gives "The given DisciplineId ... was invalid".
        /// </summary>
        protected override String IdDescription
        {
            get { return "Discipline"; }
        }
    }
}
