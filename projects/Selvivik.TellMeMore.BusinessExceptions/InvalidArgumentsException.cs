using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Thrown when the arguments given to a business method are out of range or do not fit
    /// together; the message tells which.
    /// </summary>
    [Serializable]
    public class InvalidArgumentsException : BusinessException
    {
        public InvalidArgumentsException()
        { }
        public InvalidArgumentsException(String message)
            : base(message)
        { }
        public InvalidArgumentsException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected InvalidArgumentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
