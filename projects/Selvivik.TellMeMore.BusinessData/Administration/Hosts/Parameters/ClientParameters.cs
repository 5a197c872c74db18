/*
 * Data contract holding three switches for client module access: formation types, learning
 * languages and detailed tracking. Each is a serialized data member, independent of the others,
 * and true on an instance built with the constructor.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class ClientParameters
    {
        #region Variables
        private bool _enableFormationTypesModuleAccess;
        private bool _enableLearningLanguagesModuleAccess;
        private bool _enableDetailedTrackingModuleAccess;
        #endregion

        #region Properties
        [DataMember]
        public bool EnableFormationTypesModuleAccess
        {
            get { return _enableFormationTypesModuleAccess; }
            set { _enableFormationTypesModuleAccess = value; }
        }

        [DataMember]
        public bool EnableLearningLanguagesModuleAccess
        {
            get { return _enableLearningLanguagesModuleAccess; }
            set { _enableLearningLanguagesModuleAccess = value; }
        }

        [DataMember]
        public bool EnableDetailedTrackingModuleAccess
        {
            get { return _enableDetailedTrackingModuleAccess; }
            set { _enableDetailedTrackingModuleAccess = value; }
        }
        #endregion
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientParameters"/> class.
        /// </summary>
        public ClientParameters()
        {

            // Defaults are set only here; the fields have no initializers, so a
            // DataContractSerializer load, which skips constructors, leaves any member missing
            // from the payload false.
            _enableFormationTypesModuleAccess = true;
            _enableLearningLanguagesModuleAccess = true;
            _enableDetailedTrackingModuleAccess = true;
        }
        #endregion
    }
}
