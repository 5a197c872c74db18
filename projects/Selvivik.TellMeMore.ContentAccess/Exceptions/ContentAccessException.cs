namespace Selvivik.TellMeMore.ContentAccess.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    
    /// <summary>
    /// ContentAccess exception.
    /// This exception is thrown for any given reasons in the process of accessing contents objects.
    /// </summary>
    [Serializable]
    public class ContentAccessException : DataAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentAccessException" /> class.
        /// </summary>
        public ContentAccessException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentAccessException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public ContentAccessException(
            string message)
            : base(
            message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentAccessException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public ContentAccessException(
            string message,
            Exception innerException)
            : base(
            message,
            innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ContentAccessException class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected ContentAccessException(
            SerializationInfo info,
            StreamingContext context)
            : base(
            info,
            context)
        {
        }

        /// <summary>
        /// When overridden in a derived class, sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            // Adds no state of its own, so serialization only passes through to the base
            // exception. The LinkDemand attribute restricts direct callers to code that holds the
            // serialization formatter permission.
            base.GetObjectData(
                info,
                context);
        }
    }
}
