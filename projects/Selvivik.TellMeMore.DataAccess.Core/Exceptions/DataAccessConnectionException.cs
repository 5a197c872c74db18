using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.DataAccess.Core.Exceptions
{
    /// <summary>
    /// Exception thrown when a connection to the database cannot be opened.
    /// </summary>
    [Serializable]
    public class DataAccessConnectionException : DataAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionException" /> class.
        /// </summary>
        public DataAccessConnectionException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public DataAccessConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public DataAccessConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The serialized object data about the exception being thrown.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DataAccessConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
