namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the options of the tutor portal.
    /// </summary>
    [DataContract]
    public class TutorPortalParameters
    {
        #region Data Members

        /// <summary>
        /// All three message type rights default to true. The setters enforce no dependency between
        /// consultation, creation and modification.
        /// </summary>
        private bool _enableMessageTypesConsultation;
        private bool _enableMessageTypesCreation;
        private bool _enableMessageTypesModification;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TutorPortalParameters"/> class.
        /// </summary>
        public TutorPortalParameters()
        {
            // A new instance allows consulting, creating and modifying message types.
            _enableMessageTypesConsultation = true;
            _enableMessageTypesCreation = true;
            _enableMessageTypesModification = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the message types consultation is enable.
        /// </summary>
        [DataMember]
        public bool EnableMessageTypesConsultation
        {
            get { return _enableMessageTypesConsultation; }
            set { _enableMessageTypesConsultation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the message types creation is enable.
        /// </summary>
        [DataMember]
        public bool EnableMessageTypesCreation
        {
            get { return _enableMessageTypesCreation; }
            set { _enableMessageTypesCreation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the message types modification is enable.
        /// </summary>
        [DataMember]
        public bool EnableMessageTypesModification
        {
            get { return _enableMessageTypesModification; }
            set { _enableMessageTypesModification = value; }
        }

        #endregion
    }
}
