using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    /// <summary>
    /// Thrown when the user name and password given to connect do not match an account.
    /// </summary>
    [Serializable]
    public class InvalidConnectionInformationException : BusinessException
    {
        public InvalidConnectionInformationException(String message)
            : base(message)
        { }

        public InvalidConnectionInformationException(String message, Exception innerException)
            : base(message, innerException)
        { }

        protected InvalidConnectionInformationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
