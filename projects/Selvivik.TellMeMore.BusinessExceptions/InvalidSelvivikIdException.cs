/*
 * Base for errors about a rejected SelvivikId. The two shorter constructors chain into the
 * three-argument one, the only constructor that stores the id. A null message or inner exception
 * is passed on to BusinessException. The id is serialized under InvalidId and appended to Message,
 * and subclasses change the wording of that text through IdDescription.
 */
using System;
using System.Security.Permissions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class InvalidSelvivikIdException : BusinessException
    {
        private A.SelvivikId _invalidId;
        public A.SelvivikId InvalidId
        {
            set { _invalidId = value; }
            get { return _invalidId; }
        }

        public InvalidSelvivikIdException(A.SelvivikId invalidId) : this(invalidId, null, null){}

        public InvalidSelvivikIdException(A.SelvivikId invalidId, String message) : this(invalidId, message, null) { }

        public InvalidSelvivikIdException(A.SelvivikId invalidId, String message, System.Exception innerException)
            : base(message, innerException)
        {
            _invalidId = invalidId;
        }

        protected InvalidSelvivikIdException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Must use the same key and type as GetObjectData.
            _invalidId = (A.SelvivikId)info.GetValue("InvalidId", typeof(A.SelvivikId));
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
          base.GetObjectData(info, context);
          info.AddValue("InvalidId", _invalidId, typeof(A.SelvivikId));
        }

        public override String Message
        {
            get
            {
                // With the default empty IdDescription and an id printing as 7, the suffix is "
                // [The given Id 7 was invalid]". A null id prints as null.
                return base.Message + String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [The given {0}Id {1} was invalid]",
                    IdDescription,
                    InvalidId == null ? "null" : InvalidId.ToString()
                    );
            }
        }

        /// <summary>
        /// Empty by default, which leaves just "Id" in the message. Subclasses return a word to
        /// place before it.
        /// </summary>
        protected virtual String IdDescription //Overrided by BadTypeOfUserException
        {
            get { return String.Empty;}
        }
    }
}
