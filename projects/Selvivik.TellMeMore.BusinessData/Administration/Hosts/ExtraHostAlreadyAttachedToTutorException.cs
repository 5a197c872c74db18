/*
 * Marks an attempt to attach an extra host to a tutor when that link already exists. All four
 * constructors only forward to AttachmentAlreadyExistsException, so the pair of ids, the message
 * and any inner exception are kept by the base class; this type adds no state of its own.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Thrown when an extra host is attached to a tutor it is already attached to.
    /// </summary>
    [Serializable]
    public class ExtraHostAlreadyAttachedToTutorException : AttachmentAlreadyExistsException
    {
        public ExtraHostAlreadyAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId)
            : base(hostId, tutorId)
        { }

        public ExtraHostAlreadyAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId, String message)
            : base(hostId, tutorId, message)
        { }

        public ExtraHostAlreadyAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId, String message, Exception innerException)
            : base(hostId, tutorId, message, innerException)
        { }

        /// <summary>
        /// Serialization constructor: the formatter looks for this exact signature when it rebuilds
        /// a serialized instance, and it only hands the stored data to the base.
        /// </summary>
        protected ExtraHostAlreadyAttachedToTutorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
