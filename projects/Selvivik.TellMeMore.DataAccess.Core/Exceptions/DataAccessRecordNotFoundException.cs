using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.DataAccess.Core.Exceptions
{
    /// <summary>
    /// Exception thrown when the record a query looks for is not in the database.
    /// </summary>
    [Serializable]
    public class DataAccessRecordNotFoundException : DataAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessRecordNotFoundException" /> class.
        /// </summary>
        public DataAccessRecordNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessRecordNotFoundException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public DataAccessRecordNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessRecordNotFoundException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public DataAccessRecordNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessRecordNotFoundException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The serialized object data about the exception being thrown.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DataAccessRecordNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
