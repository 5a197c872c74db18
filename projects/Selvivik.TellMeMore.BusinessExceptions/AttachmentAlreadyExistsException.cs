/*
 * Signals that an attachment from one SelvivikId to another already exists. It adds no state, so
 * AttachmentException keeps and serializes the source and destination ids and appends the attach
 * text to Message.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class AttachmentAlreadyExistsException : AttachmentException
    {
        public AttachmentAlreadyExistsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination) : base(attachmentSource, attachmentDestination) { }
        public AttachmentAlreadyExistsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message) : base(attachmentSource, attachmentDestination, message) { }
        public AttachmentAlreadyExistsException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message, Exception innerException) : base(attachmentSource, attachmentDestination, message, innerException) { }
        /// <summary>
        /// The ids come back through AttachmentException's serialization constructor, which reads
        /// the AttachmentSource and AttachmentDestination entries.
        /// </summary>
        protected AttachmentAlreadyExistsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
