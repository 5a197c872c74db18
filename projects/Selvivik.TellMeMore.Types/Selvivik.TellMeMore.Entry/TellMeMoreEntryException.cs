using System;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Entry
{
    /// <summary>
    /// The Tell Me More Entry exception class.
    /// </summary>
    [Serializable]
    public class TellMeMoreEntryException : SelvivikException
    {
        /// <summary>
        /// Carries the category that callers switch on, since every service failure surfaces as
        /// this one exception type.
        /// </summary>
        TellMeMoreEntryErrorType _errorCode; //!< Error code.

        /// <summary>
        /// The error code member attribute property.
        /// </summary>
        public TellMeMoreEntryErrorType ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TellMeMoreEntryException()
        {
            // Undefined marks exceptions that were not raised with a specific category.
            _errorCode = TellMeMoreEntryErrorType.Undefined;
        }

        /// <summary>
        /// Parametric constructor.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        public TellMeMoreEntryException(TellMeMoreEntryErrorType errorCode)
        {
            _errorCode = errorCode;
        }
    }
}
