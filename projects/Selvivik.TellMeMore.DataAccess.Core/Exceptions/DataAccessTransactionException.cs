using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.DataAccess.Core.Exceptions
{
    /// <summary>
    /// Exception thrown when a database transaction cannot be started, committed or rolled back.
    /// </summary>
    [Serializable]
    public class DataAccessTransactionException : DataAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessTransactionException" /> class.
        /// </summary>
        public DataAccessTransactionException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessTransactionException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public DataAccessTransactionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessTransactionException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public DataAccessTransactionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessTransactionException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The serialized object data about the exception being thrown.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DataAccessTransactionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
