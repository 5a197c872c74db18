/*
 * Raised when a host is detached from a host administrator it has no link with. The source and
 * destination ids, the message and the inner exception all go unchanged to
 * AttachmentDoesNotExitsException; nothing else is stored here.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Thrown when a host is detached from a host administrator it is not attached to.
    /// </summary>
    [Serializable]
    public class HostNotAttachedToHostAdministratorException : AttachmentDoesNotExitsException
    {
        public HostNotAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination)
            : base(attachmentSource, attachmentDestination)
        { }

        public HostNotAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination, String message)
            : base(attachmentSource, attachmentDestination, message)
        { }

        /// <summary>
        /// Keeps the triggering exception as InnerException, so the cause is not lost.
        /// </summary>
        public HostNotAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination, String message, Exception innerException)
            : base(attachmentSource, attachmentDestination, message, innerException)
        { }

        /// <summary>
        /// The formatter needs this signature to deserialize the exception; it restores only what
        /// the base saved.
        /// </summary>
        protected HostNotAttachedToHostAdministratorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
