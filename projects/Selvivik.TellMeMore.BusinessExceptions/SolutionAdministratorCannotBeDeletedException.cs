/*
 * Exception for a solution administrator that cannot be deleted. Each public constructor hands the
 * id, plus an optional message and inner exception, straight to ObjectCannotBeDeletedException.
 * The protected constructor rebuilds this [Serializable] exception during deserialization.
 */
using System;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class SolutionAdministratorCannotBeDeletedException : ObjectCannotBeDeletedException
    {
        public SolutionAdministratorCannotBeDeletedException(A.SelvivikId solutionAdministratorId) : base(solutionAdministratorId) { }
        public SolutionAdministratorCannotBeDeletedException(A.SelvivikId solutionAdministratorId, String message) : base(solutionAdministratorId, message) { }
        public SolutionAdministratorCannotBeDeletedException(A.SelvivikId solutionAdministratorId, String message, Exception innerException) : base(solutionAdministratorId, message, innerException) { }
        protected SolutionAdministratorCannotBeDeletedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Fixed label for the kind of id, read by the base class through this virtual member.
        /// </summary>
        protected override String IdDescription { get { return "SolutionAdministrator"; } }
    }
}
