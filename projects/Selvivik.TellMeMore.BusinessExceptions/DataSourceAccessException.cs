/*
 * Marks a failure to reach a data source. It holds no state of its own, and every constructor
 * forwards directly to BusinessException, so a supplied inner exception carries the underlying
 * cause.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class DataSourceAccessException : BusinessException
    {
        public DataSourceAccessException()
        { }
        public DataSourceAccessException(String message)
            : base(message)
        { }
        public DataSourceAccessException(String message, Exception innerException)
            : base(message, innerException)
        { }
        protected DataSourceAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
