/*
 * Signals an attachment between two SelvivikIds that could not be found. All state, serialization
 * and the Message suffix come from AttachmentException, and every constructor simply forwards to
 * it.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class AttachmentDoesNotExitsException : AttachmentException
    {
        public AttachmentDoesNotExitsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination) : base(attachmentSource, attachmentDestination) { }
        public AttachmentDoesNotExitsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message) : base(attachmentSource, attachmentDestination, message) { }
        public AttachmentDoesNotExitsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message, Exception innerException) : base(attachmentSource, attachmentDestination, message, innerException) { }
        /// <summary>
        /// The source and destination ids are restored by the base constructor from the
        /// AttachmentSource and AttachmentDestination keys.
        /// </summary>
        protected AttachmentDoesNotExitsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
