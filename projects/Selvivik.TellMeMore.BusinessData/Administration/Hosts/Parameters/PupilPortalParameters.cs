namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the parameters of the options of the Pupil portal.
    /// </summary>
    [DataContract]
    public class PupilPortalParameters
    {
        #region Data Members

        /// <summary>
        /// Both portal options default to true for new instances. A deserialized instance missing a
        /// member gets false because the constructor is skipped.
        /// </summary>
        private bool _enableResourcesCenter;
        private bool _enableBestPupilsPodium;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PupilPortalParameters"/> class.
        /// </summary>
        public PupilPortalParameters()
        {
            // The resources centre and the podium are visible in the Pupil portal unless turned
            // off.
            _enableResourcesCenter = true;
            _enableBestPupilsPodium = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the access to the resource center is enable in the Pupil portal.
        /// </summary>
        [DataMember]
        public bool EnableResourcesCenter
        {
            get { return _enableResourcesCenter; }
            set { _enableResourcesCenter = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the access to the best pupils podium is enable in the Pupil portal.
        /// </summary>
        [DataMember]
        public bool EnableBestPupilsPodium
        {
            get { return _enableBestPupilsPodium; }
            set { _enableBestPupilsPodium = value; }
        }

        #endregion
    }
}
