/*
 * Access-denied exceptions that pass each constructor straight to BusinessException, so one catch
 * of this type covers every refused access.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Base of the access-denied exceptions (entity, feature, market); adds no state.
    /// </summary>
    [Serializable]
    public class AccessDeniedException : BusinessException
    {
        public AccessDeniedException()
        { }
        public AccessDeniedException(String message)
            : base(message)
        { }
        public AccessDeniedException(String message, Exception innerException)
            : base(message, innerException)
        { }
        /// <summary>
        /// Lets the runtime rebuild an instance from serialized data, and subclasses chain to it.
        /// </summary>
        protected AccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
