/*
 * Reports denied access to a feature identified only by its name. No constructor takes the name,
 * so FeatureName must be set through the property after construction for it to appear. It is
 * serialized under FeatureName and appended to Message.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
    [Serializable]
    public class FeatureAccessDeniedException : AccessDeniedException
    {
        private String _featureName;
        public String FeatureName
        {
            set { _featureName = value; }
            get { return _featureName; }
        }

        public FeatureAccessDeniedException()
        { }
        public FeatureAccessDeniedException(String message) : base(message)
        { }
        public FeatureAccessDeniedException(String message, Exception innerException)
            : base(message, innerException)
        { }

        protected FeatureAccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { _featureName = info.GetString("FeatureName"); }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FeatureName", _featureName, typeof(String));
        }

        public override String Message
        {
            get
            {
                // For example, FeatureName "Reports" yields the base text plus " [Access to
                // Reports denied]", and an unset name prints null.
                return base.Message + String.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    " [Access to {0} denied]",
                    FeatureName == null ? "null" : FeatureName
                    );
            }
        }

    }
}
