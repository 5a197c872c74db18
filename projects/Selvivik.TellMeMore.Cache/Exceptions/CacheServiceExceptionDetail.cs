using System;
using System.Runtime.Serialization;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Exceptions
{
    /// <summary>
    /// Object containing the exception's details, used in case of remote access (WCF fault)
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.languagetraining.example/10/0/Cache")]
    public class CacheServiceExceptionDetail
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
        /// Constructor
        /// </summary>
        /// <param name="exception">exception from which you want the details.</param>
        public CacheServiceExceptionDetail( object exception )
        {
            _exceptionType = exception.GetType().ToString();

            try
            {
                SelvivikException uwe = exception as SelvivikException;
                LogCacheFactory.Current.Error( uwe, true );
                _exceptionMessage = uwe.Message;
            }
            catch ( Exception uwe )
            {
                _exceptionMessage = "ServiceException error ! " + uwe.Message;
            }
        }
        #endregion Constructor
    }
}
