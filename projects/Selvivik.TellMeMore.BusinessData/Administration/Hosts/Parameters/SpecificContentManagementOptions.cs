namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the provided options for the specific content management.
    /// </summary>
    [DataContract]
    public class SpecificContentManagementOptions
    {
        #region Data Members

        /// <summary>
        /// Specific content creation defaults to true for new instances and to false for a
        /// deserialized message that omits it.
        /// </summary>
        private bool _enableSpecificContentCreation;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificContentManagementOptions"/> class.
        /// </summary>
        public SpecificContentManagementOptions()
        {
            _enableSpecificContentCreation = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether creating a specific content in the host is enable.
        /// </summary>
        [DataMember]
        public bool EnableSpecificContentCreation
        {
            get { return _enableSpecificContentCreation; }
            set { _enableSpecificContentCreation = value; }
        }

        #endregion
    }
}
