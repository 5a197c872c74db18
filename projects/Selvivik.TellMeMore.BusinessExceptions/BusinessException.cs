using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Root of the business exception hierarchy. Adds no state; the trace id of SelvivikException
    /// is kept when a SelvivikException is wrapped, and a null message gives the default text.
    /// </summary>
    [Serializable]
    public class BusinessException : SelvivikException
    {
        public BusinessException()
        { }
        public BusinessException(String message)
            : base(message)
        { }
        public BusinessException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected BusinessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
