/*
 * Adds the source and destination SelvivikId of a failed attachment to a business exception. Each
 * public constructor sets both ids, and the properties can replace them later. Binary
 * serialization stores them under the keys AttachmentSource and AttachmentDestination, and Message
 * appends them to the base text. GetObjectData and the serialization constructor must use the same
 * keys and types, or a deserialized instance comes back without its ids.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class AttachmentException : BusinessException
    {
        private A.SelvivikId _attachmentSource;
        private A.SelvivikId _attachmentDestination;
        public A.SelvivikId AttachmentSource
        {
            set { _attachmentSource = value; }
            get { return _attachmentSource; }
        }
        public A.SelvivikId AttachmentDestination
        {
            set { _attachmentDestination = value; }
            get { return _attachmentDestination; }
        }

        /// <summary>
        /// No message is passed to the base here, so Message starts with whatever default text the
        /// base supplies, followed by the attach suffix.
        /// </summary>
        public AttachmentException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination)
        {
            _attachmentSource = attachmentSource;
            _attachmentDestination = attachmentDestination;
        }

        public AttachmentException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message)
            : base(message)
        {
            _attachmentSource = attachmentSource;
            _attachmentDestination = attachmentDestination;
        }

        public AttachmentException(A.SelvivikId attachmentSource, A.SelvivikId attachmentDestination, String message, Exception innerException)
            : base(message, innerException)
        {
            _attachmentSource = attachmentSource;
            _attachmentDestination = attachmentDestination;
        }

        protected AttachmentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // These keys and types must match the ones written in GetObjectData below.
            _attachmentSource = (A.SelvivikId)info.GetValue("AttachmentSource", typeof(A.SelvivikId));
            _attachmentDestination = (A.SelvivikId)info.GetValue("AttachmentDestination", typeof(A.SelvivikId));
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
          // Base data is written first, so the inherited fields are stored along with the two ids.
          base.GetObjectData(info, context);
          info.AddValue("AttachmentSource", _attachmentSource, typeof(A.SelvivikId));
          info.AddValue("AttachmentDestination", _attachmentDestination, typeof(A.SelvivikId));
        }

        public override String Message
        {
            get
            {
                // The ids are appended after the base text, and a null id prints as the word null.
                // For example, ids whose ToString returns A and B add " [Failed to attach : A, to
                // : B]".
                return base.Message + String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [Failed to attach : {0}, to : {1}]",
                    AttachmentSource == null ? "null" : AttachmentSource.ToString(),
                    AttachmentDestination == null ? "null" : AttachmentDestination.ToString()
                    );
            }
        }
    }
}
