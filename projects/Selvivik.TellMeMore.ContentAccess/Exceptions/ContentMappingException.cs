namespace Selvivik.TellMeMore.ContentAccess.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

    /// <summary>
    /// ContentMapping exception.
    /// This exception is thrown for any given reasons in the process of mapping <see cref="IConceptionObject"/> implementation instances ("business objects") on UI ones.
    /// </summary>
    [Serializable]
    public class ContentMappingException : ContentAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentMappingException" /> class.
        /// </summary>
        public ContentMappingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentMappingException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public ContentMappingException(
            string message)
            : base(
            message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentMappingException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public ContentMappingException(
            string message,
            Exception innerException)
            : base(
            message,
            innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ContentMappingException class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected ContentMappingException(
            SerializationInfo info,
            StreamingContext context)
            : base(
            info,
            context)
        {
        }
    }
}
