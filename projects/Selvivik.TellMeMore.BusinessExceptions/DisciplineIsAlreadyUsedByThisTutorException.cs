using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Thrown when a tutor is given a discipline he already teaches; adds no state.
    /// </summary>
    [Serializable]
    public class DisciplineIsAlreadyUsedByThisTutorException : BusinessException
    {
        public DisciplineIsAlreadyUsedByThisTutorException()
        { }
        public DisciplineIsAlreadyUsedByThisTutorException(String message)
            : base(message)
        { }
        public DisciplineIsAlreadyUsedByThisTutorException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected DisciplineIsAlreadyUsedByThisTutorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
