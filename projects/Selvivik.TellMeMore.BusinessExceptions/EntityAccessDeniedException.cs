/*
 * Reports denied access to a specific entity, identified by id and name, on top of
 * AccessDeniedException. The constructors set both values, and the properties can reassign them.
 * They are serialized under EntityId and EntityName and appended to Message. The serialization
 * constructor and GetObjectData must agree on those keys for the values to survive a round trip.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class EntityAccessDeniedException : AccessDeniedException
    {
        private A.SelvivikId _entityId;
        private String _entityName;
        public A.SelvivikId EntityId
        {
            set { _entityId = value; }
            get { return _entityId; }
        }
        public String EntityName
        {
            set { _entityName = value; }
            get { return _entityName; }
        }

        /// <summary>
        /// No message is passed to the base, so Message begins with the base's default text before
        /// the access-denied suffix.
        /// </summary>
        public EntityAccessDeniedException(A.SelvivikId entityId, String entityName)
        {
            _entityId = entityId;
            _entityName = entityName;
        }

        public EntityAccessDeniedException(A.SelvivikId entityId, String entityName, String message)
            : base(message)
        {
            _entityId = entityId;
            _entityName = entityName;
        }

        public EntityAccessDeniedException(A.SelvivikId entityId, String entityName, String message, System.Exception innerException)
            : base(message, innerException)
        {
            _entityId = entityId;
            _entityName = entityName;
        }

        protected EntityAccessDeniedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // This key and type must match the ones GetObjectData writes.
            _entityId = (A.SelvivikId)info.GetValue("EntityId", typeof(A.SelvivikId));
            _entityName = info.GetString("EntityName");
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
          // Base data goes first, so the inherited exception fields are stored along with the
          // entity values.
          base.GetObjectData(info, context);
          info.AddValue("EntityId", _entityId, typeof(A.SelvivikId));
          info.AddValue("EntityName", _entityName, typeof(String));
        }

        public override String Message
        {
            get
            {
                // Appends the name and then the id to the base text, and either one prints null
                // when missing. For example, EntityName "Course" and an id printing as 42 add "
                // [Access to Course 42 denied]".
                return base.Message + String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [Access to {0} {1} denied]",
                    EntityName == null ? "null" : EntityName,
                    EntityId == null ? "null" : EntityId.ToString()
                    );
            }
        }
    }
}
