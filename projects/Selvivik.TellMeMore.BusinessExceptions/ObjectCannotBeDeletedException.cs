/*
 * Abstract base for exceptions that refuse to delete an object identified by a SelvivikId. It
 * reuses InvalidSelvivikIdException to store and serialize the id but replaces Message entirely.
 * Each subclass names the kind of object through IdDescription.
 */
using System;
using System.Security.Permissions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public abstract class ObjectCannotBeDeletedException : InvalidSelvivikIdException
    {
        protected ObjectCannotBeDeletedException(A.SelvivikId objectId) : base(objectId) { }
        protected ObjectCannotBeDeletedException(A.SelvivikId objectId, String message) : base(objectId, message) { }
        protected ObjectCannotBeDeletedException(A.SelvivikId objectId, String message, System.Exception innerException) : base(objectId, message, innerException) { }
        protected ObjectCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Adds no data of its own, since the base already writes the id under InvalidId.
            base.GetObjectData(info, context);
        }

        public override String Message
        {
            get
            {
                // Does not call base.Message, so any message given to the constructors is dropped
                // and the invalid-id suffix is replaced. The text starts with a space, as in "
                // [The Client of Id 3 cannot be deleted]".
                return String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [The {0} of Id {1} cannot be deleted]",
                    IdDescription,
                    InvalidId == null ? "null" : InvalidId.ToString()
                    );
            }
        }
    }
}
