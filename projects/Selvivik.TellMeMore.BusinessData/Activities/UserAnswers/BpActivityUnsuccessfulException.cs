using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Thrown when a business process on an activity fails; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class BpActivityUnsuccessfulException : BusinessException
    {
        public BpActivityUnsuccessfulException(Exception innerException)
            : base(null, innerException)
        { }

        protected BpActivityUnsuccessfulException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
