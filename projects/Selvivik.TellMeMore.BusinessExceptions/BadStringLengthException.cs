using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    /// <summary>
    /// Thrown when a string given to a business method is empty or too long for its field; keeps
    /// the name of the parameter and the refused string, both through serialization and in the
    /// message.
    /// </summary>
    [Serializable]
    public class BadStringLengthException : BusinessException
    {
        private String _parameterName;
        private String _badString;
        public String ParameterName
        {
            set { _parameterName = value; }
            get { return _parameterName; }
        }
        public String BadString
        {
            set { _badString = value; }
            get { return _badString; }
        }

        public BadStringLengthException(String parameterName, String badString)
        {
            _parameterName = parameterName;
            _badString = badString;
        }

        public BadStringLengthException(String parameterName, String badString, String message)
            : base(message)
        {
            _parameterName = parameterName;
            _badString = badString;
        }

        public BadStringLengthException(String parameterName, String badString, String message, Exception innerException)
            : base(message, innerException)
        {
            _parameterName = parameterName;
            _badString = badString;
        }

        /// <summary>
        /// Keys must match those written in GetObjectData; both values may be null.
        /// </summary>
        protected BadStringLengthException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _parameterName = info.GetString("ParameterName");
            _badString = info.GetString("BadString");
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ParameterName", _parameterName, typeof(String));
            info.AddValue("BadString", _badString, typeof(String));
        }

        public override String Message
        {
            get
            {
                // A null name or string prints as "null".
                return base.Message + String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [Bad length for {0}: {1}]",
                    ParameterName == null ? "null" : ParameterName,
                    BadString == null ? "null" : BadString
                    );
            }
        }
    }
}
