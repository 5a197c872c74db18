/*
 * Signals that a host and a host administrator are already linked. The two ids are passed as the
 * source and the destination of that link, and each constructor hands them unchanged to
 * AttachmentAlreadyExistsException, which holds all of the exception's state.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Thrown when a host is attached to a host administrator it is already attached to.
    /// </summary>
    [Serializable]
    public class HostAlreadyAttachedToHostAdministratorException : AttachmentAlreadyExistsException
    {
        public HostAlreadyAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination)
            : base(attachmentSource, attachmentDestination)
        { }

        public HostAlreadyAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination, String message)
            : base(attachmentSource, attachmentDestination, message)
        { }

        /// <summary>
        /// Chains innerException so the cause of the failure stays reachable through
        /// InnerException.
        /// </summary>
        public HostAlreadyAttachedToHostAdministratorException(SelvivikId attachmentSource, SelvivikId attachmentDestination, String message, Exception innerException)
            : base(attachmentSource, attachmentDestination, message, innerException)
        { }

        /// <summary>
        /// Serialization constructor that the formatter calls when it rebuilds a serialized
        /// instance; it only forwards to the base.
        /// </summary>
        protected HostAlreadyAttachedToHostAdministratorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
