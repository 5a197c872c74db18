using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// The id is kept and serialized by InvalidSelvivikIdException; the base Message replaces any
    /// message text passed in.
    /// </summary>
    [Serializable]
    public class HostAdministratorCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public HostAdministratorCannotBeDeletedException(A.SelvivikId hostId) : base(hostId) { }
        public HostAdministratorCannotBeDeletedException(A.SelvivikId hostId, String message) : base(hostId, message) { }
        public HostAdministratorCannotBeDeletedException(A.SelvivikId hostId, String message, Exception innerException) : base(hostId, message, innerException) { }
        protected HostAdministratorCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Gives " [The HostAdministrator of Id 7 cannot be deleted]".
        /// </summary>
        protected override String IdDescription { get { return "HostAdministrator"; } }
    }
}
