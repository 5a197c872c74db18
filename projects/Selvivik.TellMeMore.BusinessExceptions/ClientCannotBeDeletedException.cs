/*
 * Reports that a client cannot be deleted. The client's id is kept and serialized by
 * InvalidSelvivikIdException, through ObjectCannotBeDeletedException.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class ClientCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public ClientCannotBeDeletedException(A.SelvivikId clientId) : base(clientId) { }
        public ClientCannotBeDeletedException(A.SelvivikId clientId, String message) : base(clientId, message) { }
        public ClientCannotBeDeletedException(A.SelvivikId clientId, String message, Exception innerException) : base(clientId, message, innerException) { }
        protected ClientCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fills the {0} of ObjectCannotBeDeletedException.Message. For an id printing as 3 the
        /// text is " [The Client of Id 3 cannot be deleted]", and any message passed in does not
        /// appear.
        /// </summary>
        protected override String IdDescription { get { return "Client"; } }
    }
}
