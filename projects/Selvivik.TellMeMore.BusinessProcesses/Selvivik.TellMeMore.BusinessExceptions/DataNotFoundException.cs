using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// The data asked of a business object could not be found.
    /// </summary>
    [Serializable]
    public class DataNotFoundException : BusinessException
    {
        public DataNotFoundException()
        { }
        public DataNotFoundException(String message)
            : base(message)
        { }
        public DataNotFoundException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected DataNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
