/*
 * Counterpart of the already-attached case, raised for an extra host and tutor pair that has no
 * link. The host id comes first and the tutor id second, and every constructor defers to
 * AttachmentDoesNotExitsException.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Thrown when an extra host is detached from a tutor it is not attached to.
    /// </summary>
    [Serializable]
    public class ExtraHostNotAttachedToTutorException : AttachmentDoesNotExitsException
    {
        public ExtraHostNotAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId)
            : base(hostId, tutorId)
        { }

        public ExtraHostNotAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId, String message)
            : base(hostId, tutorId, message)
        { }

        public ExtraHostNotAttachedToTutorException(SelvivikId hostId, SelvivikId tutorId, String message, Exception innerException)
            : base(hostId, tutorId, message, innerException)
        { }

        /// <summary>
        /// Called by the formatter to rebuild a serialized instance; no fields beyond the base's
        /// are restored.
        /// </summary>
        protected ExtraHostNotAttachedToTutorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
