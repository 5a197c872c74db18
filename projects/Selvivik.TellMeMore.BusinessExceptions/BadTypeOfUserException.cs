/*
 * Reports a user id whose actor type did not match the expected Types.ActorType.
 * InvalidSelvivikIdException stores, serializes and reports the id itself. This class adds the
 * expected type, saves it under ExpectedTypeOfActor and appends it to Message. It also overrides
 * IdDescription so the base text labels the id as a user id.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class BadTypeOfUserException : InvalidSelvivikIdException
    {
        private Types.ActorType _expectedTypeOfActor;

        public BadTypeOfUserException(A.SelvivikId userId, Types.ActorType expectedTypeOfActor) : base(userId)
        {
            _expectedTypeOfActor = expectedTypeOfActor;
        }

        public BadTypeOfUserException(A.SelvivikId userId, Types.ActorType expectedTypeOfActor,
                                          String message) : base(userId, message)
        {
            _expectedTypeOfActor = expectedTypeOfActor;
        }

        public BadTypeOfUserException(A.SelvivikId userId, Types.ActorType expectedTypeOfActor, String message,
                                          Exception innerException) : base(userId, message, innerException)
        {
            _expectedTypeOfActor = expectedTypeOfActor;
        }

        protected BadTypeOfUserException(SerializationInfo info,
                                         StreamingContext context) : base(info, context)
        {
            // This key and type must match the ones written in GetObjectData.
            _expectedTypeOfActor = (Types.ActorType)info.GetValue("ExpectedTypeOfActor", typeof(Types.ActorType));
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info,
                                           StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExpectedTypeOfActor", _expectedTypeOfActor, typeof(Types.ActorType));
        }

        public override String Message
        {
            get
            {
                // The expected type is appended directly after the base text, with no space before
                // the bracket, so the full message ends with the invalid-id part and then the
                // expected type.
                return base.Message + "[Expected type of actor: " +
                        _expectedTypeOfActor.ToString() + "]";
            }
        }

        /// <summary>
        /// Supplies the word that InvalidSelvivikIdException.Message places in its {0} slot, just
        /// before "Id".
        /// </summary>
        protected override String IdDescription
        {
            get
            {
                return "UserId";
            }
        }
    }
}
