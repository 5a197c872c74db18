using System;
using System.Runtime.Serialization;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Error while writing a content file.
    /// </summary>
    [Serializable]
    public class ContentSerializationException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ContentSerializationException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message.</param>
        public ContentSerializationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public ContentSerializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        protected ContentSerializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
#endregion
