/*
 * Presentation-layer exception derived from SelvivikException, with the usual message,
 * inner-exception and serialization constructors that pass straight to the base.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.Web
{
    /// <summary>
    /// 表现层异常
    /// </summary>
    [Serializable]
    public class PresentationException : SelvivikException
    {
        public PresentationException()
        {
        }

        public PresentationException(string message)
            : base(message)
        {
        }

        public PresentationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, which the Serializable attribute allows.
        /// </summary>
        public PresentationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
