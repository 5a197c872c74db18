/*
 * Data contract holding eight access switches for the administrator portal, each a serialized data
 * member that starts true. One derived, unserialized property reports tracking service
 * availability from the tutor and service provider switches only. The switches are independent;
 * setting one never changes another.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class AdministratorPortalParameters
    {
        #region Variables
        /// <summary>
        /// Each of these fields is set true both by its initializer and again in the constructor
        /// body, which runs after the initializers; changing a default requires editing both places
        /// to avoid confusion, and a DataContractSerializer load runs neither, so members absent
        /// from a payload come back false.
        /// </summary>
        private bool _enableClientAccess = true;
        private bool _enableTutorAccess = true;
        private bool _enableServiceProviderAccess = true;
        private bool _enableSupportTechnicianAccess = true;
        private bool _enableTutorPoolAccess = true;
        private bool _enableELearningProjectManagerAccess = true;
        private bool _enablePedagogicGroupAccess = true;
        private bool _enableTrackingServiceAccess = true;
        #endregion

        #region Properties
        [DataMember]
        public bool EnableClientAccess
        {
            get { return _enableClientAccess; }
            set { _enableClientAccess = value; }
        }
        [DataMember]
        public bool EnableTutorAccess
        {
            get { return _enableTutorAccess; }
            set { _enableTutorAccess = value; }
        }

        [DataMember]
        public bool EnableServiceProviderAccess
        {
            get { return _enableServiceProviderAccess; }
            set { _enableServiceProviderAccess = value; }
        }

        [DataMember]
        public bool EnableSupportTechnicianAccess
        {
            get { return _enableSupportTechnicianAccess; }
            set { _enableSupportTechnicianAccess = value; }
        }

        [DataMember]
        public bool EnableTutorPoolAccess
        {
            get { return _enableTutorPoolAccess; }
            set { _enableTutorPoolAccess = value; }
        }

        [DataMember]
        public bool EnableELearningProjectManagerAccess
        {
            get { return _enableELearningProjectManagerAccess; }
            set { _enableELearningProjectManagerAccess = value; }
        }

        [DataMember]
        public bool EnablePedagogicGroupAccess
        {
            get { return _enablePedagogicGroupAccess; }
            set { _enablePedagogicGroupAccess = value; }
        }

        [DataMember]
        public bool EnableTrackingServiceAccess
        {
            get { return _enableTrackingServiceAccess; }
            set { _enableTrackingServiceAccess = value; }
        }
        #endregion

        /// <summary>
        /// Computed on each read from EnableTutorAccess || EnableServiceProviderAccess and not
        /// serialized. It does not read EnableTrackingServiceAccess: with tutor false and provider
        /// true it returns true; with both false it returns false even if
        /// EnableTrackingServiceAccess is true.
        /// </summary>
        public bool IsTrackingServiceAccessAvailable
        {
            get
            {
                return (EnableTutorAccess || EnableServiceProviderAccess);
            }
        }
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdministratorPortalParameters"/> class.
        /// </summary>
        public AdministratorPortalParameters()
        {

            // Same values as the field initializers; this body runs last, so its values are the
            // ones a constructed instance keeps.
            _enableClientAccess = true;
            _enableTutorAccess = true;
            _enableServiceProviderAccess = true;
            _enableSupportTechnicianAccess = true;
            _enableTutorPoolAccess = true;
            _enableELearningProjectManagerAccess = true;
            _enablePedagogicGroupAccess = true;
            _enableTrackingServiceAccess = true;
        }
        #endregion
    }
}
