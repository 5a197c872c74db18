using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Thrown when an activity receives presentation or business behaviors that do not match the
    /// ones it expects; the message tells which.
    /// </summary>
    [Serializable]
    public class InvalidBehaviorException : BusinessException
    {
        public InvalidBehaviorException(String message)
            : base(message)
        { }
        protected InvalidBehaviorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
