using System;
using System.Runtime.Serialization;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.UserStateStorage.Exceptions
{
    /// <summary>
    /// Object containing the exception's details, using in case of remote access
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.languagetraining.example/10/0/UserStateStorage")]
    public class UserStateStorageServiceExceptionDetail
    {
        #region Fields

        private string _exceptionType;
        private string _exceptionMessage;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Type of the exception raised
        /// </summary>
        [DataMember]
        public string ExceptionType
        {
            get { return _exceptionType; }
            set { _exceptionType = value; }
        }

        /// <summary>
        /// Exception's error message
        /// </summary>
        [DataMember]
        public string ExceptionMessage
        {
            get { return _exceptionMessage; }
            set { _exceptionMessage = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="exception">exception from which you want the details.</param>
        public UserStateStorageServiceExceptionDetail( object exception )
        {
            // A null argument throws here, outside the try, so the constructor fails instead of
            // producing a detail.
            _exceptionType = exception.GetType().ToString();

            try
            {
                // For anything that is not a SelvivikException, uwe is null and the message is
                // taken from the original exception instead.
                SelvivikException uwe = exception as SelvivikException;
                if ( uwe != null )
                {
                    LogUserStateStorageFactory.Current.Error( uwe, true );
                    _exceptionMessage = uwe.Message;
                }
                else
                {
                    Exception other = exception as Exception;
                    _exceptionMessage = other != null ? other.Message : exception.ToString();
                }
            }
            catch ( Exception uwe )
            {
                // The prefix marks a message built from the failure inside this constructor rather
                // than from the original exception.
                _exceptionMessage = "ServiceException error ! " + uwe.Message;
            }
        }
        #endregion Constructor
    }
}
