namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the available options for the module access.
    /// </summary>
    [DataContract]
    public class ModulesAccessOptions
    {
        #region Data Members

        /// <summary>
        /// This is the only option here, and it is serialized through its DataMember property.
        /// </summary>
        private bool _enableCommunicationModuleAccess;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulesAccessOptions"/> class.
        /// </summary>
        public ModulesAccessOptions()
        {
            // Communication module access is on by default for new instances. A deserialized
            // instance that lacks the member gets false instead.
            _enableCommunicationModuleAccess = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the access to the communications module is enable.
        /// </summary>
        [DataMember]
        public bool EnableCommunicationModuleAccess
        {
            get { return _enableCommunicationModuleAccess; }
            set { _enableCommunicationModuleAccess = value; }
        }

        #endregion
    }
}
