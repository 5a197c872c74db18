namespace Selvivik.TellMeMore.ContentAccess.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

    /// <summary>
    /// ContentNotFound exception.
    /// This exception is thrown when a requested media is not found by the ContentAccess and there is no other solution to solve the problem.
    /// </summary>
    [Serializable]
    public class ContentNotFoundException : ContentAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentNotFoundException" /> class.
        /// </summary>
        public ContentNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentNotFoundException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public ContentNotFoundException(
            string message)
            : base(
            message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentNotFoundException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public ContentNotFoundException(
            string message,
            Exception innerException)
            : base(
            message,
            innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ContentNotFoundException class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected ContentNotFoundException(
            SerializationInfo info,
            StreamingContext context)
            : base(
            info,
            context)
        {
        }
    }
}
