/*
 * Defines a serializable business exception that carries no state of its own. Each constructor
 * passes its arguments unchanged to the matching BusinessException constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class ActivationKeyDoesNotContainDisciplineException : BusinessException
    {
        public ActivationKeyDoesNotContainDisciplineException()
        {
        }
 
        public ActivationKeyDoesNotContainDisciplineException(String message) : base(message)
        {
        }
 
        public ActivationKeyDoesNotContainDisciplineException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The runtime formatter calls this constructor when it deserializes the exception.
        /// </summary>
        protected ActivationKeyDoesNotContainDisciplineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
