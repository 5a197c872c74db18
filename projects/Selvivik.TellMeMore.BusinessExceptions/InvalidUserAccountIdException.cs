using System;
using System.Runtime.Serialization;
using A = Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Exception thrown when a UserAccount id given to a business method is not valid.
    /// </summary>
    [Serializable]
    public class InvalidUserAccountIdException : InvalidSelvivikIdException
    {
        public InvalidUserAccountIdException(A.SelvivikId userAccountId) : base(userAccountId)
        { }

        public InvalidUserAccountIdException(A.SelvivikId userAccountId, String message) : base(userAccountId, message)
        { }

        public InvalidUserAccountIdException(A.SelvivikId userAccountId, String message, Exception innerException)
            : base(userAccountId, message, innerException)
        { }

        protected InvalidUserAccountIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Gives "The given UserAccountId ... was invalid".
        /// </summary>
        protected override String IdDescription
        {
            get { return "UserAccount"; }
        }
    }
}
