using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// The user has no right to the data asked for; the message holds the error code.
    /// </summary>
    [Serializable]
    public class RightException : BusinessException
    {
        public RightException()
        { }
        public RightException(String message)
            : base(message)
        { }
        public RightException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected RightException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
