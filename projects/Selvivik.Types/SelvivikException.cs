namespace Selvivik.Types
{
    using System;

    // You could either add the object to the ServiceKnownType()
    // or mark it as [Serializable]. This object is marked Serializable.
    [Serializable]
    public class SelvivikException : Exception
    {
        Guid _id;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Exception class with a guid.
        /// </summary>
        public SelvivikException()
        {
            // Each new exception gets its own Guid so a failure can be traced across logs and
            // service calls.
            _id = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the Exception class with a guid and a message.
        /// </summary>
        /// <param name="message">Message explaining the exception.</param>
        public SelvivikException(string message)
            : base(message)
        {
            _id = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message of the exception.</param>
        /// <param name="innerException">An exception thrown by the application.</param>
        public SelvivikException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Wrapping a SelvivikException keeps its Id, so one trace id follows the whole chain
            // of wrappers.
            SelvivikException aex = innerException as SelvivikException;
            if (aex == null)
            {
                // A foreign or null inner exception starts a new trace id.
                _id = Guid.NewGuid();
            }
            else
            {
                _id = aex.Id;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Overridden only to pass through; subclasses such as MalformedEmailAddressException
        /// extend it.
        /// </summary>
        public override string Message
        {
            get
            {
                string message = base.Message;
                return (message);
            }
        }

        public Guid Id
        {
            get
            {
                return (_id);
            }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        protected SelvivikException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The "id" key must match the name written in GetObjectData, or deserialization
            // throws.
            _id = (Guid)info.GetValue("id", typeof(Guid));
        }
 
        /// <summary>
        /// Overridden to add the field.
        /// </summary>
        /// <param name="info">Information needed for the serialization.</param>
        /// <param name="context">Context needed for the serialization.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Writes the trace id so it survives crossing a serialization boundary.
            info.AddValue("id", _id, typeof(Guid));
        }
        #endregion
    }
}
