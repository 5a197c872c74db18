namespace Selvivik.Types
{
    using System;

    // You could either add the object to the ServiceKnownType()
    // or mark it as [Serializable]. This object is marked Serializable.
    [Serializable]
    public class MalformedEmailAddressException : SelvivikException
    {
        /// <summary>
        /// May be null; Message then shows an empty address.
        /// </summary>
        private string _badEmail;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MalformedEmailAddressException
        /// class with a bad email address string as reference.
        /// </summary>
        /// <param name="badEmail">The malformed email address string.</param>
        public MalformedEmailAddressException(string badEmail)
            : base()
        {
            _badEmail = badEmail;
        }

        /// <summary>
        /// Initializes a new instance of the MalformedEmailAddressException class
        /// with a bad email address string as reference.
        /// </summary>
        /// <param name="badEmail">The malformed email address string.</param>
        /// <param name="message">Message.</param>
        public MalformedEmailAddressException(string badEmail, string message)
            : base(message)
        {
            _badEmail = badEmail;
        }

        /// <summary>
        /// Initializes a new instance of the MalformedEmailAddressException class
        /// with a bad email address string as reference.
        /// </summary>
        /// <param name="badEmail">The malformed email address string.</param>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner Exception</param>
        public MalformedEmailAddressException(string badEmail, string message, Exception innerException)
            : base(message, innerException)
        {
            _badEmail = badEmail;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Default.</param>
        /// <param name="context">Default.</param>
        protected MalformedEmailAddressException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // "BadEmail" must match the key written in GetObjectData.
            _badEmail = info.GetString("BadEmail");
        }
        #endregion
        #region public methods for serialization

        /// <summary>
        /// Overridden to add the field.
        /// </summary>
        /// <param name="info">Default.</param>
        /// <param name="context">Default.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base call writes the trace id before this adds the address.
            base.GetObjectData(info, context);

            info.AddValue("BadEmail", BadEmail);
        }
        #endregion
        /// <summary>
        /// Gets a customized message specifying which email address is not correct.
        /// </summary>
        public override string Message
        {
            get
            {
                // Appends the address to the base message, for example "Error [Malformed email
                // address: a@b]".
                string message = string.Concat(base.Message, " [Malformed email address: ", BadEmail, "]");

                return (message);
            }
        }

        /// <summary>
        /// Gets or sets the bad email address string, the email address which caused the exception to be thrown.
        /// </summary>
        public string BadEmail
        {
            get
            {
                return (_badEmail);
            }
            set
            {
                _badEmail = value;
            }
        }
    }
}
