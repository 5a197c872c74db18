using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Thrown when a navigation context does not fit the navigation asked for (wrong mode, or a missing cell, sequence or activity).
    /// </summary>
    [Serializable]
    public class BadNavigationContextException : BusinessException
    {
        public BadNavigationContextException(String message)
            : base(message)
        { }

        protected BadNavigationContextException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
