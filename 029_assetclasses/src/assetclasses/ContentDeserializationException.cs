using System;
using System.Runtime.Serialization;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Error while reading a content file.
    /// </summary>
    [Serializable]
    public class ContentDeserializationException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ContentDeserializationException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message.</param>
        public ContentDeserializationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public ContentDeserializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        protected ContentDeserializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
#endregion
