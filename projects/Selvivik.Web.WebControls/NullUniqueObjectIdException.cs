using System;
using System.Globalization;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Null unique object id exception means load data with a null object id which exported one dew code.
    /// </summary>
    [Serializable]
    public class NullUniqueObjectIdException : PresentationException
    {
        #region Non-Public
        /// <summary>
        /// Null unique object id exception message.Can not load info from database by null unique object id.
        /// </summary>
        private const string _messageFormat = @"Not find the unique objectId : {0}";
        #endregion

        #region Constructor
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="message">The error message.</param>
        public NullUniqueObjectIdException(string message)
            : base(message)
        { 
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get NullUniqueObjectIdException.
        /// </summary>
        /// <param name="controlTypeName">Control type name.</param>
        /// <returns>Exception.</returns>
        public static NullUniqueObjectIdException GetException(string controlTypeName)
        {
            // The UI culture is used, matching the other PresentationException messages in these
            // files.
            return new NullUniqueObjectIdException(string.Format(CultureInfo.CurrentUICulture, _messageFormat, controlTypeName));
        }
        #endregion
    }
}
