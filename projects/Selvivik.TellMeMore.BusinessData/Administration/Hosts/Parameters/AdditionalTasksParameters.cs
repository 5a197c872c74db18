/*
 * Data contract holding two switches, pupil options access and message types creation, both true
 * for an instance built with the constructor. Each is a plain data member with no logic tying them
 * together.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class AdditionalTasksParameters
    {
        #region Variables
        private bool _enablePupilOptionsAccess;
        private bool _messageTypesCreation;
        #endregion

        #region Properties
        [DataMember]
        public bool EnablePupilOptionsAccess
        {
            get { return _enablePupilOptionsAccess; }
            set { _enablePupilOptionsAccess = value; }
        }
        [DataMember]
        public bool MessageTypesCreation
        {
            get { return _messageTypesCreation; }
            set { _messageTypesCreation = value; }
        }
        #endregion
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalTasksParameters"/> class.
        /// </summary>
        public AdditionalTasksParameters()
        {

            // Both defaults come from this body, not field initializers. A DataContractSerializer
            // load runs no constructor, so a payload missing either member leaves it false rather
            // than true.
            _enablePupilOptionsAccess = true;
            _messageTypesCreation = true;
        }
        #endregion
    }
}
