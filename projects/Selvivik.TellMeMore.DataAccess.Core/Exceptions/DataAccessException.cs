using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Core.Exceptions
{
    /// <summary>
    /// Exception thrown by the data access layer when a database operation fails.
    /// The more precise failures (connection, transaction, missing record) derive from it.
    /// </summary>
    [Serializable]
    public class DataAccessException : SelvivikException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException" /> class.
        /// </summary>
        public DataAccessException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public DataAccessException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException" /> class
        /// with a specified error message and an inner exception.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public DataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The serialized object data about the exception being thrown.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DataAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The serialized object data about the exception being thrown.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
